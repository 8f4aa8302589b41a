using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Interfaces.Applications.Objects;

// ReSharper disable CheckNamespace
namespace RepositoryManager.Utilities.Filters
// ReSharper restore CheckNamespace
{
    public static class SearchUtilities
    {
        private static readonly object LockObject = new object();

        /// <summary>
        /// Creates RepositoryManager application directory if one does not 
        /// already exist.
        /// </summary>
        /// <returns>String directory path or an empty string if no directory could be created.</returns>
        public static string CreateAppDir()
        {
            var appData = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            var dir = "";

            // check whether local app data directory already exists
            if (appData.Exists)
            {
                dir = appData.FullName + @"\RepositoryManager";

                if (!Directory.Exists(dir))
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                        return dir;
                    }
                    catch (Exception)
                    {
                        // Silently fail. RM will run from it's own directory instead.
                        try
                        {
                            Directory.CreateDirectory("RepositoryManager");
                            return "RepositoryManager";
                        }
                        catch (Exception)
                        {
                            // Failed to create nominal directory somehow.
                            return "";
                        }
                    }
                }
                else
                {
                    // Directory already exists.
                    return dir;
                }
            }
            else
            {
                // appData does not exist
                try
                {
                    Directory.CreateDirectory("RepositoryManager");
                    return "RepositoryManager";
                }
                catch (Exception)
                {
                    // Failed to create nominal directory somehow.
                    return "";
                }
            }
        }

        /// <summary>
        /// Creates searches directory in RepositoryManager application directory
        /// if one does not already exist. The application directory is obtained through CreateAppDir().
        /// </summary>
        /// <returns>String directory path or an empty string if no application directory is available</returns>
        private static string CreateSearchDir(bool IsBundle)
        {
            string appData;
            string dir = ""; 

            //check whether RepositoryManager local app data directory exists.
            appData = CreateAppDir();

            if (!String.IsNullOrEmpty(appData))
            {
                dir = appData + @"\Searches";

                if (IsBundle)
                    dir += @"\Bundle";
                else
                    dir += @"\Component";

                var rmDir = new DirectoryInfo(dir);
                if (!rmDir.Exists)
                {
                    rmDir.Create();
                    return dir;
                }
                else
                {
                    return dir;
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Generate a searchfilters based on the specified filtered objects.
        /// </summary>
        /// <param name="filters">A SearchFilter object to be filtered</param>
        /// <returns>A SearchFilter object with filter set passed into Filters</returns>
        public static SearchFilters FilterSearchFilters(SearchFilters filters)
        {
            var sf = new SearchFilters();
            foreach (SearchFilterBase sfb in filters.Filters)
            {
                if (!(sfb is DriverPack))
                    sf.AddFilter(sfb);
            }

            return sf;
        }

        /// <summary>
        /// Serializes a SearchFilter object or SupportedPlatforms object by converting them into a binary data stream.
        /// </summary>
        /// <param name="strFileName">The name of the file the serialized <c>objSearch</c> will be saved in.</param>
        /// <param name="objSearch">The object to be serialized must be of type 'SearchFilters'.</param>
        /// <param name="IsBundle">Whether or not this is a bundle search</param>
        /// <param name="strError">String reference to error message.</param>
        /// <returns>
        /// True if serialization succeeds.
        /// False is serialization fails.
        /// </returns>
        public static bool SaveSearchFilter(string strFileName, object objSearch, bool IsBundle, ref string strError)
        {
            string strFilterPath = CreateSearchDir(IsBundle);
            Stream fileStream = null;

            try
            {
                if (!String.IsNullOrEmpty(strFilterPath))
                {
                    fileStream = File.Open(strFilterPath + "\\" + strFileName, FileMode.OpenOrCreate);
                    var binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(fileStream, objSearch);
                    return true;
                }
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }

            return false;
        }

        /// <summary>
        /// Gets a list of serialized SearchFilters. It returns a list
        /// of SearchFilter objects, sorted by name, returned from deserializing
        /// the file. 
        /// </summary>
        /// <param name="IsBundle">Whether or not this is a bundle search</param>
        /// <param name="strError">String reference to error message.</param>
        /// <returns>
        /// List of SearchFilter objects passed into file, sorted by name (Search name and not filename).
        /// Files that cannot be read are left out.
        /// </returns> 
        public static List<object> GetSearchFilters(bool IsBundle, ref string strError)
        {
            var searchFilters = new List<object>();
            string strFilterPath;

            lock (LockObject)
            {
                strFilterPath = CreateSearchDir(IsBundle);

                // Call GetSearchFilter for each filter and pass into List<>.
                var searchDir = new DirectoryInfo(strFilterPath);
                if (searchDir.Exists)
                {
                    FileInfo[] files = searchDir.GetFiles();
                    foreach (var file in files)
                    {
                        object obj = GetSearchFilter(file.Name, IsBundle, ref strError);
                        if (obj != null)
                            searchFilters.Add(obj);
                    }
                }
            }
            return
                searchFilters.OrderBy(f => ((SerializedFilter)f).FilterName).
                    ToList();
        }


        /// <summary>
        /// Deserializes a SearchFilters or SupportedPlatforms object saved as 
        /// serialized binary data.
        /// </summary>
        /// <param name="strFileName">The name of the file to be deserialized</param>
        /// <param name="IsBundle">Whether or not this is a bundle search</param>
        /// <param name="strError">String reference to error message.</param>
        /// <returns>
        /// A 'SearchFilter object or a 'SupportedPlatforms' object, whichever was in the
        /// file.
        /// Returns null if the file does not exist or could not be read
        /// </returns>
        public static object GetSearchFilter(string strFileName, bool IsBundle, ref string strError)
        {
            object retObject;
            Stream fileStream = null;
            var binaryFormatter = new BinaryFormatter();
            retObject = null;
            string strFilterPath = CreateSearchDir(IsBundle);
            var searchDirec = new DirectoryInfo(strFilterPath);
            var file = new FileInfo(searchDirec + @"\" + strFileName);

            try
            {
                if (file.Exists)
                {
                    // Deserialize SearchFilter object.
                    try
                    {
                        fileStream = File.Open(file.FullName, FileMode.Open);
                        retObject = binaryFormatter.Deserialize(fileStream);

                        //If the search can be read correctly, return the object
                        if (retObject != null)
                            return retObject;
                    }
                    catch
                    {
                        try
                        {
                            //The object is in the old format, so close the stream, re-open it and deserialize it again to get the object
                            fileStream.Close();
                            fileStream = File.Open(file.FullName, FileMode.Open);
                            binaryFormatter = new BinaryFormatter();
                            binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                            //Set the Deserialization Binder to map the old assembly name of the saved types
                            binaryFormatter.Binder = new DeserializationBinder();
                            retObject = binaryFormatter.Deserialize(fileStream);

                            //If the search can be read correctly, return the object
                            if (retObject != null)
                                return retObject;
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    }
                }
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }

            return null;
        }

        /// <summary>
        /// Delete a serialized SearchFilter file.
        /// </summary>
        /// <param name="strFileName">The name of the file to be deleted</param>
        /// <param name="IsBundle">Whether or not this is a bundle search</param>
        /// <param name="strError">String reference to error message.</param>
        /// <returns>
        /// True, if delete succeeds.
        /// False, if delete fails.
        /// </returns>
        public static bool DeleteSearchFilter(string strFileName, bool IsBundle, ref string strError)
        {
            string strFilterPath = CreateSearchDir(IsBundle);
            var searchDirec = new DirectoryInfo(strFilterPath); 

            try
            {
                if (searchDirec.Exists)
                {
                    var file = new FileInfo(searchDirec + @"\" + strFileName);
                    file.Delete();
                    return true;
                }
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
            return false;
        }
    }

    // Unserializer class. Used when unserializing a
    // SearchFilter object in the old format. Returns 
    // a type based on assembly, namespace and classname,
    // so that types saved under the RepositoryManager
    // assembly are resolved from TalnoRa.
    sealed class DeserializationBinder : SerializationBinder
    {

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type typeToDeserialize;

            //Split on 'assemblyName' to get the assembly name.
            //If the saved assembly is "RepositoryManager" we 
            //replace it with "TalnoRa" because
            //that is the assembly where these classes
            //are defined.
            string[] parts = assemblyName.Split(new char[] { ',' });
            string assemblyShortName = parts[0];
            if (assemblyShortName == "RepositoryManager")
                assemblyShortName = "TalnoRa";

            typeToDeserialize = Type.GetType(typeName + "," + assemblyShortName);

            if (typeToDeserialize == null)
            {
                if (typeName.ToLower().Contains("list")
                    && typeName.ToLower().Contains("filterbase"))
                {
                    var filters = new List<SearchFilterBase>();
                    typeToDeserialize = filters.GetType();
                }
                else if (typeName.ToLower().Contains("list")
                    && typeName.ToLower().Contains("string"))
                {
                    var strings = new List<string>();
                    typeToDeserialize = strings.GetType();
                }
            }

            return typeToDeserialize;
        }

    }

    [Serializable]
    public class SupportedPlatformsSaved : SearchFilterBase
    {
        private bool m_bAll;
        private bool m_bSelected;
        private List<string> m_lstSelectedPlatforms;

        #region Ctor.
        /// <summary>
        /// Parameterless Ctor
        /// </summary>
        public SupportedPlatformsSaved()
        {
            SearchCriteria = eSearchCriteria.SupportedPlatforms;
            m_bAll = true;
            m_bSelected = false;
            m_lstSelectedPlatforms = new List<string>();
        }

        /// <summary>
        /// Full Ctor
        /// </summary>
        /// <param name="bAll">True if no preference about supported platforms.</param>
        /// <param name="bSelected">True if there is a preference.</param>
        /// <param name="lstSelectedPlatforms">List of preferred platforms.</param>
        public SupportedPlatformsSaved(
            bool bAll,
            bool bSelected,
            List<string> lstSelectedPlatforms)
        {
            SearchCriteria = eSearchCriteria.SupportedPlatforms;
            m_bSelected = bSelected;
            m_bAll = bAll;
            if (lstSelectedPlatforms != null)
            {
                m_lstSelectedPlatforms = new List<string>();
                m_lstSelectedPlatforms.AddRange(lstSelectedPlatforms);
            }
        }
        #endregion

        /// <summary>
        /// Whether the filters include all platforms.
        /// </summary>
        public bool All
        {
            get { return m_bAll; }
            set
            {
                m_bAll = value;
                if (m_bAll)
                    m_bSelected = false;
            }
        }

        /// <summary>
        /// Whether the filters include selected platforms.
        /// </summary>
        public bool Selected
        {
            get { return m_bSelected; }
            set
            {
                m_bSelected = value;
                if (m_bSelected)
                    m_bAll = false;
            }
        }

        /// <summary>
        /// List of selected platforms searched for.
        /// </summary>
        public List<string> SelectedPlatforms
        {
            get { return m_lstSelectedPlatforms; }
            set { m_lstSelectedPlatforms = value; }
        }

        /// <summary>
        /// Returns the search filter as a string.
        /// </summary>
        /// <returns>Search filter's string representation.</returns>
        public override string ToString()
        {
            string str = GetPlatformNames();
            str = CompactString(str, "|");
            return str;
        }

        /// <summary>
        /// Returns a concatenated string of all the search values.
        /// </summary>
        /// <returns>The search string.</returns>
        private string GetPlatformNames()
        {
            string strSearch = "";

            foreach (string osplat in SelectedPlatforms)
            {
                string[] arrayOS = osplat.Split(new[] {' ', '/'});
                switch (arrayOS.Length)
                {
                    case 1:
                        strSearch += "^" + arrayOS[0] + "$|";
                        break;
                    case 2:
                        strSearch += "^" + arrayOS[1] + "$|";
                        break;
                    default:
                        if (arrayOS.Length > 2)
                        {
                            for (int i = 1; i < arrayOS.Length; i++)
                            {
                                if(!String.IsNullOrEmpty(arrayOS[i]))
                                    strSearch += arrayOS[i] + "|";
                            }
                        }
                        else
                            strSearch += "^" + osplat + "$|";
                        break;
                }
            }
            return strSearch;
        }
    }
}
