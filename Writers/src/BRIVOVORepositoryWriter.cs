/*
 * Builds a repository on disk from a DataSet of bundle and file rows, given the path of the
 * catalog file to write. Write first asks GenerateDownloadList which file rows need fetching into
 * the catalog's folder, then passes that list to DownloadFiles. If any download fails or is
 * cancelled, every destination path is deleted and an exception is thrown. When the list is not
 * empty and all downloads succeed, the catalog XML is written, then the bundle XML. The static
 * helpers delete files together with their signature companions and emptied folders, and stamp a
 * common BaseLocation on every file row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Collections;
using DownloadManager;
using Utilities.BRIVOVO;
using System.Security;
using RollingLog;
using ObteRel;
using Interfaces.Write_Objects;

namespace Writers
{
  /// <summary>
  /// Wrapper class for Writing and Reading BRIVOVO Repository.
  /// This wrapper writes a BRIVOVO repository from the given dataset. It generates Catalog.xml and changed *.cab files 
  /// It detects and downloads new/changed *.cab files.
  /// </summary>
  public class BRIVOVORepositoryWriter : WriterBase
  {
    /// <summary>
    /// Built over the bundles and file-info tables of the constructor's DataSet; Read and
    /// WriteCatalogXml both delegate to it.
    /// </summary>
    private BRIVOVOCatalogWriter m_CatalogWriter = null;
    private ProtocolPolicy policy;
    //Security Base Class.
    private ISecurity iSecure = null;
    private Downloader fileDownloader;
    private DataSet m_dsData;

    private List<String> m_lstExtraFiles = null;


    /// <summary>
    /// Constructor to construct the catalog writer and prepare for download
    /// </summary>
    /// <param name="dsData">Data describing the bundles and files of the repository</param>
    public BRIVOVORepositoryWriter(DataSet dsData)
    {
      // Catalog portion
      m_CatalogWriter = new BRIVOVOCatalogWriter(BRIVOVOTableRelations.BundlesTableName, BRIVOVOTableRelations.FileInfoTableName, dsData);

      // Prepare for downloading
      policy = new ProtocolPolicy();
      // This one policy object goes to the Downloader below, so these retry settings apply to
      // every download this instance makes.
      policy.RetryCount = 5;
      policy.Delay = 5;

      // Required for Downloader Object Creation..
      iSecure = new Secure();

      // Downlaoder object creation..
      fileDownloader = new Downloader(policy, iSecure);
      // Kept for building the download list and writing the bundle XML.
      m_dsData = dsData;
      m_lstExtraFiles = new List<string>();

    }

    /// <summary>
    /// Reads a repository folder into a dataset
    /// </summary>
    /// <param name="strTarget"></param>
    /// <returns></returns>
    public override DataSet Read(string strTarget)
    {
      return m_CatalogWriter.Read(strTarget);
    }



    /// <summary>
    /// A null or empty target returns without writing anything. When no row needs downloading,
    /// neither the catalog nor the bundle XML is written.
    /// </summary>
    public override void Write(string strTarget)
    {
      bool result = true;
      if (String.IsNullOrEmpty(strTarget))
      {
        return;
      }

      Dictionary<DataRow, string> hashLstFiles = GenerateDownloadList(strTarget, m_dsData);

      if (hashLstFiles.Count > 0)
      {
        // One token per row, in the dictionary's key order.
        List<Token> tokens = DownloadFiles(hashLstFiles);

        foreach (Token token in tokens)
        {
          // The first failed or cancelled token ends the write. All destination paths are deleted,
          // including those that downloaded successfully, and the token's message is thrown.
          if (token.Result == Result.Failure || token.Result == Result.Cancelled)
          {
            result = false;
            DeleteFiles(hashLstFiles.Values);
            throw new Exception(token.Message);
          }
        }

        if (result)
        {
          // Both writers catch and log their own errors and return false; Write throws when
          // either of them fails.
          if (!WriteCatalogXml(strTarget) || !WriteBundleXml(strTarget))
          {
            throw new Exception("Writing the catalog or bundle XML failed.");
          }
        }
      }
      //All component files now exist on disk. Call API to Delete extra files.
      DeleteExtraFiles();
    }


    /// <summary>
    /// Logs the error and returns false instead of throwing, so the caller decides whether a
    /// failure is fatal.
    /// </summary>
    public bool WriteCatalogXml(string strTarget)
    {
      try
      {
        m_CatalogWriter.Write(strTarget);
        return true;
      }
      catch (Exception exc)
      {
        RollingTrace.TraceError(exc.Message);
        return false;
      }
    }
    public bool WriteBundleXml(string strTarget)
    {
      try
      {
        // strTarget names the catalog file; bundle paths are relative to its folder.
        BRIVOVOBundleWriter.WriteBundleXml(new FileInfo(strTarget).DirectoryName, m_dsData);
        return true;
      }
      catch (Exception exc)
      {
        RollingTrace.TraceError(exc.Message);
        return false;
      }
    }

    /// <summary>
    /// strTarget is read as a file path, and its directory becomes the root. For example,
    /// C:\repo\Catalog.xml with FileName a.cab and subFileLibDir sub maps to C:\repo\sub\a.cab. A
    /// row is listed only when its BaseLocation differs from that root.
    /// </summary>
    public Dictionary<DataRow, string> GenerateDownloadList(string strTarget, DataSet dsData)
    {
      Dictionary<DataRow, string> hashLstFiles = new Dictionary<DataRow, string>();
      FileInfo targetFile = new FileInfo(strTarget);
      strTarget = targetFile.Directory.FullName;

      // A null DataSet yields an empty list, but a DataSet missing the table or column throws a
      // DataException.
      if (string.IsNullOrEmpty(strTarget) || dsData == null)
      {
        return hashLstFiles;
      }

      if (!dsData.Tables.Contains(BRIVOVOTableRelations.FileInfoTableName))
      {
        throw new DataException("The DataSet doesn't contain the FilesInfoTable");
      }

      DataTable dtFilesFileInfo = dsData.Tables[BRIVOVOTableRelations.FileInfoTableName];

      if (!dtFilesFileInfo.Columns.Contains("BaseLocation"))
      {
        throw new DataException("The FilesInfoTable doesn't contain the 'BaseLocation' column.");
      }

      Secure cryptoObj = new Secure();

      foreach (DataRow row in dtFilesFileInfo.Rows)
      {
        string strFileName = row["FileName"].ToString().Trim();
        string strSubkuDir = row["subFileLibDir"].ToString().Trim();
        string strMd5 = row["MD5Hash"].ToString().Trim();
        string strBaseLoc = row["BaseLocation"].ToString().Trim();
        string strDestinationDir = null;
        if (String.IsNullOrEmpty(strSubkuDir))
        {
          strDestinationDir = String.Format("{0}\\{1}", strTarget, strFileName);
        }
        else
        {
          strDestinationDir = String.Format("{0}\\{1}\\{2}", strTarget, strSubkuDir, strFileName);
        }

        FileInfo fileInfo = new FileInfo(strDestinationDir);
        // Each destination's full path is taken off the extra-files list.
        m_lstExtraFiles.Remove(fileInfo.FullName);
        // This is an ordinary string comparison with the directory's full name, so a difference in
        // case or a trailing separator counts as a different location and the row is downloaded.
        if (strTarget != strBaseLoc && !hashLstFiles.ContainsKey(row))
        {
          hashLstFiles.Add(row, strDestinationDir);
        }

      }

      return hashLstFiles;
    }

    public List<Token> DownloadFiles(Dictionary<DataRow, string> hashLstFiles)
    {
      List<Token> lstTokens = new List<Token>();
      if (hashLstFiles != null)
      {
        foreach (DataRow row in hashLstFiles.Keys)
        {
          // The source URL is computed from the row itself, while the destination comes from the
          // dictionary value.
          string fileUrl = BRIVOVOUtilities.ComputeFullFilePathForComponentRow(row);
          Token result = fileDownloader.DownloadFile(fileUrl,
                                                    hashLstFiles[row]);
          lstTokens.Add(result);

        }
      }
      return lstTokens;
    }
    public Token DownloadFile(string strSourcePath, string strFileName)
    {
      return fileDownloader.DownloadFile(strSourcePath, strFileName);
    }
    /// <summary>
    /// A null collection is ignored, and each path is handled by DeleteFile.
    /// </summary>
    public static void DeleteFiles(ICollection<string> files)
    {
      if (files != null)
      {
        foreach (string strFile in files)
        {          
            DeleteFile(strFile);
        }
      }      
    }
    /// <summary>
    /// Does nothing for a path that does not exist. Errors are logged, not thrown, so a failure
    /// part-way can leave a signature file or an empty folder behind.
    /// </summary>
    public static void DeleteFile(string strFile)
    {
      FileInfo file = new FileInfo(strFile);
      if (file.Exists)
      {
        try
        {
          file.Delete();
          // For example, deleting pkg.bin also deletes pkg.bin.sign.
          if (strFile.ToLower().EndsWith(".bin") || strFile.ToLower().EndsWith(".gz"))
          {
            System.IO.File.Delete(strFile + ".sign");
          }
          // The parent folder is removed only once it holds no files and no subfolders.
          if (file.Directory.GetFiles().Length == 0 && file.Directory.GetDirectories().Length == 0)
          {
            file.Directory.Delete();
          }
        }
        catch (Exception exc)
        {
          RollingTrace.TraceError(exc.Message);
        }

      }
    }
    /// <summary>
    /// Sets the same computed base path on every file row, which decides whether
    /// GenerateDownloadList later skips a row. A DataSet without the file-info table is left
    /// unchanged.
    /// </summary>
    public static void UpdateBaseLocations(DataSet dsData)
    {
      if (!dsData.Tables.Contains(BRIVOVOTableRelations.FileInfoTableName))
      {
        return;
      }
      DataTable fileData = dsData.Tables[BRIVOVOTableRelations.FileInfoTableName];
      string baseLoc = BRIVOVOUtilities.CalculateRepositoryFilesBasePath(dsData);
      foreach (DataRow r in fileData.Rows)
      {
        r["BaseLocation"] = baseLoc;
      }


    }



    #region Extra file deteltion methods..
    public void DeleteExtraFiles()
    {
      //Extra files deletion not required as we assume that the repository would contain files required by the components.. 
    }
    /// <summary>
    /// Collects files recursively, creating the list if it is null; a missing folder adds nothing.
    /// Files ending in .xml or .cab are appended, while all other files go to the front, so the
    /// others end up first, in reverse order of discovery.
    /// </summary>
    private void GetFiles(string strPath, ref List<String> arrFiles)
    {
      if (arrFiles == null)
      {
        arrFiles = new List<String>();
      }

      DirectoryInfo targetDir = new DirectoryInfo(strPath);
      if (targetDir.Exists)
      {
        FileInfo[] arrFileInfo = targetDir.GetFiles();
        if (arrFileInfo != null)
        {
          foreach (FileInfo fInfo in arrFileInfo)
          {
            if ((fInfo.Extension.ToLower() == ".xml") || (fInfo.Extension.ToLower() == ".cab"))
              arrFiles.Insert(arrFiles.Count, fInfo.FullName);
            else
              arrFiles.Insert(0, fInfo.FullName);
          }
        }
        // Subfolders are visited after the current folder's files, and they share the same list.
        DirectoryInfo[] dirInfo = targetDir.GetDirectories();
        if (dirInfo != null)
        {
          foreach (DirectoryInfo dir in dirInfo)
          {
            GetFiles(dir.FullName, ref arrFiles);
          }
        }
      }
    }
    #endregion
  }
}
