/*
 * Persists a map from repository name to "location|ticks" in a binary file in the application
 * directory, where the ticks record when the entry was last added. AddRepository stamps entries
 * with the current time and skips the remote repository path. Load reads the file, drops entries
 * whose location file no longer exists and writes the result back. Repositories returns the 20
 * most recent entries with the time stamp removed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Utility class to hold the session repositories. This is a centralized structure to hold
    //the recent(at time of last close) loaded repositories.
    //===========================================================================
    public static class RecentRepositories
    {
        /// <summary>
        /// GetLocation and GetWeight split at the first occurrence of this character.
        /// </summary>
        private const char SepChar = '|';
        /// <summary>
        /// Values take the form "location|ticks", for example "repo.xml|5000".
        /// </summary>
        private static Dictionary<string, string> m_hashRecentRepos = new Dictionary<string, string>();
        /// <summary>
        /// Appended directly to the application directory path, so the leading backslash supplies
        /// the path separator.
        /// </summary>
        private const string RecentReposFile = @"\RecentRepos.bin";
        private const int MaxDisplayCount = 20;

        #region Public API
        /// <summary>
        /// Paths are compared case-insensitively against the remote repository path. A new name
        /// with an empty location is not added. An existing name gets a fresh stamp, which moves it
        /// to the front of Repositories. Nothing is written to disk until Save is called.
        /// </summary>
        public static void  AddRepository(IRepository repository)
        {
            if (string.Compare(repository.Location, Utility.RemoteRepositoryPath, StringComparison.InvariantCultureIgnoreCase) == 0)
                return;

            string strName = Utility.GetRepositoryName(repository);
            if (!m_hashRecentRepos.ContainsKey(strName))
            {
                if (!string.IsNullOrEmpty(repository.Location))
                    m_hashRecentRepos.Add(strName, ConcatLocationTick(repository.Location));
            }
            else
            {
                SetRepositoryLocation(strName, ConcatLocationTick(repository.Location));
            }
        }

        /// <summary>
        /// Unknown names are ignored rather than added.
        /// </summary>
        public static void SetRepositoryLocation(string strName, string strLocation)
        {
            if (m_hashRecentRepos.ContainsKey(strName))
            {
                m_hashRecentRepos[strName] = strLocation;
            }
        }

        /// <summary>
        /// Changes memory only; call Save to persist them.
        /// </summary>
        public static void RemoveRepository(IRepository repository)
        {
            string strName = Utility.GetRepositoryName(repository);

            m_hashRecentRepos.Remove(strName);  //Remove returns false if the key does not exist
        }

        public static void RemoveRepository(string strName)
        {
            m_hashRecentRepos.Remove(strName);  //Remove returns false if the key does not exist
        }

        /// <summary>
        /// Writing straight after reading replaces the file contents with the pruned map.
        /// </summary>
        public static void Load()
        {
            GetRecentRepositories();
            SetRecentRepositories();
        }

        public static void Save()
        {
            SetRecentRepositories();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Recomputed on each call: entries are sorted by stamp, newest first, cut to
        /// MaxDisplayCount, and mapped to bare locations. Entries without a parsable stamp weigh 0
        /// and sort last.
        /// </summary>
        public static Dictionary<string, string> Repositories
        {
            get
            {
                var ordered = from pair in m_hashRecentRepos
                              let weight = GetWeight(pair.Value)
                              orderby weight descending
                              select pair;

                return (from pair in ordered.Take(MaxDisplayCount)
                        select pair).ToDictionary(pair => pair.Key, pair => GetLocation(pair.Value));
            }
        } 
        #endregion

        #region Private Methods
        /// <summary>
        /// Stores ticks, in 100-nanosecond units, elapsed since a fixed reference time, so later
        /// calls give larger numbers and sorting by weight means sorting by recency.
        /// </summary>
        private static string ConcatLocationTick(string location)
        {
            DateTime dtTicks2011 = new DateTime(2011, 1, 1).ToUniversalTime();
            DateTime utcNow = DateTime.UtcNow;
            long nTicks = utcNow.Ticks - dtTicks2011.Ticks;
            return string.Format("{0}{1}{2}", location, SepChar, nTicks);
        }

        /// <summary>
        /// Returns 0 when there is no separator, nothing after it, or text that does not parse:
        /// "a.xml|500" gives 500, and "a.xml|" or "a.xml" gives 0.
        /// </summary>
        private static long GetWeight(string input)
        {
            long ticks = 0;
            int index = input.IndexOf(SepChar);
            if (index > -1 && input.Length > index + 1)
            {
                long.TryParse(input.Substring(index + 1), out ticks);
            }
            return ticks;
        }

        /// <summary>
        /// A missing separator, or one at the very start, returns the input unchanged: "a.xml|500"
        /// gives "a.xml", while "|500" stays "|500".
        /// </summary>
        private static string GetLocation(string input)
        {
            int index = input.IndexOf(SepChar);
            if (index <= 0)
                return input;
            return input.Substring(0, index);
        }

        /// <summary>
        /// The file holds an Int32 count followed by that many key and value pairs of
        /// length-prefixed strings, the layout SetRecentRepositories writes.
        /// </summary>
        private static void GetRecentRepositories()
        {
            string strFile = Utility.GetAppDir();
            string strFullPath = strFile + RecentReposFile;

            Stream openStream = null;

            try
            {
                openStream = File.Open(strFullPath, FileMode.Open);

                BinaryReader reader = new BinaryReader(openStream);
                int count = reader.ReadInt32();
                Dictionary<string, string> loaded = new Dictionary<string, string>();
                for (int i = 0; i < count; i++)
                {
                    string key = reader.ReadString();
                    string value = reader.ReadString();
                    // The indexer, unlike Add, lets a later duplicate key overwrite an earlier one
                    // instead of throwing.
                    loaded[key] = value;
                }
                m_hashRecentRepos = loaded;
                // Keeps only entries whose location exists as a file, so a location that is a
                // directory is dropped too.
                m_hashRecentRepos = (from key in m_hashRecentRepos.Keys
                                     where File.Exists(GetLocation(m_hashRecentRepos[key]))
                                     select key).ToDictionary(key => key, key => m_hashRecentRepos[key]);
            }
            catch (Exception E)
            {
                // Any failure, such as a missing or truncated file, is logged and leaves an empty
                // map.
                RollingLog.RollingTrace.TraceError(E.Message);
                m_hashRecentRepos = new Dictionary<string, string>();
            }
            finally
            {
                if (openStream != null)
                    openStream.Close();
            }

            
        }

        /// <summary>
        /// Writes the count and the pairs in the same order GetRecentRepositories reads them. Null
        /// values are written as empty strings. Errors are logged, not thrown.
        /// </summary>
        private static void SetRecentRepositories()
        {
            string strFile = Utility.GetAppDir();
            string strFullPath = strFile + RecentReposFile;
            Stream SaveFileStream = null;

            try
            {
                SaveFileStream = File.Open(strFullPath, FileMode.OpenOrCreate);
                BinaryWriter writer = new BinaryWriter(SaveFileStream);
                writer.Write(m_hashRecentRepos.Count);
                foreach (KeyValuePair<string, string> pair in m_hashRecentRepos)
                {
                    writer.Write(pair.Key);
                    writer.Write(pair.Value ?? string.Empty);
                }
                writer.Flush();
            }
            catch (Exception E)
            {
                RollingLog.RollingTrace.TraceError(E.Message);
            }
            finally
            {
                if (SaveFileStream != null)
                    SaveFileStream.Close();
            }
        }
    } 
    #endregion
}
