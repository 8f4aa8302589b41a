// Stand-in for the Shell32 COM interop assembly (Microsoft Shell Controls And Automation), with
// only the members Writers.DUPAddition calls: a zip archive (under any file name) opens as a
// folder, and copying its items into a directory unpacks them with System.IO.Compression.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Shell32
{
    public interface Folder
    {
        /// <summary>
        /// The top-level entries of an archive folder.
        /// </summary>
        FolderItems Items();

        /// <summary>
        /// Unpacks the given archive items into this directory; vOptions is ignored.
        /// </summary>
        void CopyHere(object vItem, object vOptions);
    }

    public interface FolderItems : IEnumerable
    {
        int Count { get; }
    }

    public interface IShellDispatch4
    {
        Folder NameSpace(object vDir);
    }

    public class Shell : ShellClass
    {
    }

    public class ShellClass : IShellDispatch4
    {
        /// <summary>
        /// The folder for an existing directory or archive file; null for any other path, as the
        /// Shell gives.
        /// </summary>
        public Folder NameSpace(object vDir)
        {
            string strPath = vDir as string;
            if (Directory.Exists(strPath) || File.Exists(strPath))
            {
                return new ShellFolder(Path.GetFullPath(strPath));
            }
            return null;
        }
    }

    internal class ShellFolder : Folder
    {
        private readonly string m_strPath;

        public ShellFolder(string strPath)
        {
            m_strPath = strPath;
        }

        public FolderItems Items()
        {
            using (ZipArchive archive = ZipFile.OpenRead(m_strPath))
            {
                return new ShellFolderItems(m_strPath, archive.Entries.Select(e => TopName(e.FullName)).Where(n => n.Length > 0).Distinct().ToList());
            }
        }

        public void CopyHere(object vItem, object vOptions)
        {
            ShellFolderItems items = (ShellFolderItems)vItem;
            using (ZipArchive archive = ZipFile.OpenRead(items.Archive))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string strEntry = entry.FullName.Replace('\\', '/');
                    string strTarget = Path.GetFullPath(Path.Combine(m_strPath, strEntry.Replace('/', Path.DirectorySeparatorChar)));
                    // Entries not chosen, or that would land outside this folder, are skipped.
                    if (!items.Names.Contains(TopName(strEntry)) || !strTarget.StartsWith(m_strPath + Path.DirectorySeparatorChar))
                    {
                        continue;
                    }
                    if (strEntry.EndsWith("/"))
                    {
                        Directory.CreateDirectory(strTarget);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                    entry.ExtractToFile(strTarget, true);
                }
            }
        }

        private static string TopName(string strEntry)
        {
            return strEntry.Replace('\\', '/').Split('/')[0];
        }
    }

    internal class ShellFolderItems : FolderItems
    {
        public ShellFolderItems(string strArchive, List<string> lstNames)
        {
            Archive = strArchive;
            Names = lstNames;
        }

        public string Archive { get; private set; }

        public List<string> Names { get; private set; }

        public int Count
        {
            get { return Names.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return Names.GetEnumerator();
        }
    }
}
