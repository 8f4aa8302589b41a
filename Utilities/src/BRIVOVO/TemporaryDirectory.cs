using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using RollingLog;

namespace Utilities.BRIVOVO
{
	public class TemporaryDirectory : IDisposable
	{
		private static string m_strDefaultPath =
			Path.GetTempPath() ;

		private string m_strDirectory;
		private DirectoryInfo m_DirectoryInfo;

		public void Dispose()
		{
			Dispose (true);

			// No finalizer.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					// A read-only file makes this recursive delete throw, so FileIOOperations gets
					// a second attempt; if that also fails the error is only logged, so Dispose
					// never throws for a folder it cannot remove.
					Directory.Delete(m_strDirectory,true);
				}
				catch
				{
					try
					{
						FileIOOperations.DeleteDirectory(m_strDirectory);
					}
					catch (Exception e)
					{
						RollingTrace.TraceWarning("Unable to delete temporary directory: " + e.Message);
					}
				}
			}
		}

		private static List<TemporaryDirectory> m_lstTemporaryDirectories =
			new List<TemporaryDirectory>();

		private void Register(TemporaryDirectory newDirectory)
		{
			if (m_lstTemporaryDirectories.Contains(newDirectory))
			{
				return;
			}

			m_lstTemporaryDirectories.Add(newDirectory);
		}

		public static void ClearTempDirectories()
		{
			// Only forgets the tracked instances; no folder on disk is deleted.
			m_lstTemporaryDirectories.Clear();
		}

		public TemporaryDirectory()
		{
			Initialize("") ;
		}

		public TemporaryDirectory(string strAppName)
		{
			Initialize(strAppName);
		}

		private void Initialize(string strAppName)
		{
			//  Make sure the base path ends with a backslash
			string strTempName = m_strDefaultPath;

			//  We assume that the name does not contain any double
			//  backslashes at the end.
			if ( ! strTempName.EndsWith("\\"))
			{
				strTempName += "\\";
			}

			// If we are provided an app name, splice it in here.
			if (!string.IsNullOrEmpty(strAppName))
			{
				strTempName += strAppName + "\\";
			}

			// With base C:\Temp and app MyApp this gives C:\Temp\MyApp\ followed by a GUID;
			// CreateDirectory also creates the MyApp level if it is missing.
			m_strDirectory =  strTempName + Guid.NewGuid().ToString() ;

			if ( !Directory.Exists(m_strDirectory))
			{
				//  Create the folder
				Directory.CreateDirectory(m_strDirectory);
			}

			// Create a directory info object
			m_DirectoryInfo = new DirectoryInfo(m_strDirectory);

			// Maintain a list of all currently existing temporary directories
			// for more effective cleanup later.
			Register(this);
		}

		/// <summary>
		/// Recursively deletes a directory, clearing file attributes before each file is deleted.
		/// </summary>
		/// <param name="strExistingDBPath">Path to the directory to delete.</param>
		private void DeleteReadFiles(string strExistingDBPath)
		{
			// Get a list of all files in the source directory
			string [] astrFiles = Directory.GetFiles(strExistingDBPath) ;
			string [] astrDirectories = Directory.GetDirectories(strExistingDBPath) ;

			foreach (string strFile in astrFiles)
			{
				// File.Delete refuses read-only files, so attributes are cleared first.
				File.SetAttributes(strFile, FileAttributes.Normal) ;
				File.Delete(strFile) ;
			}

			foreach (string strChildDirectory in astrDirectories)
			{
				DeleteReadFiles(strChildDirectory) ;
			}

			// Non-recursive, so it succeeds only because files and subfolders were removed above.
			Directory.Delete(strExistingDBPath, false) ;

		}

		public string TempDirectoryString
		{
			get
			{
				return m_strDirectory;
			}
		}

		public static string BaseTempDirectory
		{
			get
			{
				return m_strDefaultPath;
			}
			set
			{
				string newPath = value;
				// Relative paths resolve against the current directory at this moment, and only
				// instances created afterwards use the new base.
				m_strDefaultPath = Path.GetFullPath(newPath);
			}
		}

		/// <summary>
		/// Returns a unique file name in the temp directory.
		/// </summary>
		/// <returns>
		/// A unique file name in the temp directory.
		/// </returns>
		public static string GetNewTempFilename()
		{
			StringBuilder sb = new StringBuilder(BaseTempDirectory);

			sb.Append(Path.DirectorySeparatorChar);
			sb.Append(Guid.NewGuid().ToString());
			sb.Append(".tmp");

			return sb.ToString();
		}
	}
}
