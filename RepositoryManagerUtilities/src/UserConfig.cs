using System;
using System.IO;
using System.Configuration;
using System.ComponentModel;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Only the static members are reachable from outside; instances exist solely as short-lived
    /// handles on one freshly loaded copy of the settings file.
    /// </summary>
    public class UserConfig
    {
        /// <summary>
        /// Shared by every setter, so the load, change and save sequence of one property cannot
        /// interleave with another's within this process; getters read without taking it.
        /// </summary>
        private static object syncRoot = new object();
        /// <summary>
        /// The appSettings collection of the loaded file; indexing it by an absent key yields null,
        /// which every accessor uses to choose between returning a default, calling Add, or
        /// updating Value.
        /// </summary>
        private KeyValueConfigurationCollection settings;
        /// <summary>
        /// The opened configuration object, kept so that Save writes back the same instance whose
        /// settings collection was edited.
        /// </summary>
        private Configuration config;

        /// <summary>
        /// Private, so instances are created only by the accessors below; because each construction
        /// reloads the file, a setter sees everything saved by earlier setters before it applies
        /// its own change.
        /// </summary>
        private UserConfig()
        {
            string AppConfigPath = Utility.GetAppDir() + "\\Settings\\user.config";
            ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
            configMap.ExeConfigFilename = AppConfigPath;
            // ConfigurationUserLevel.None opens the mapped file itself rather than a roaming or
            // local per-user layer on top of it.
            config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
            settings = config.AppSettings.Settings;
        }

        /// <summary>
        /// Writes the given instance's configuration back to its file; every caller below holds
        /// syncRoot while calling it, after editing that instance's settings.
        /// </summary>
        private static void Save(UserConfig setting)
        {
            // Full mode writes every property to the file, not only the ones that were modified.
            setting.config.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// Gets/Sets Default Repo Path for Client/Local Repository
        /// </summary>
        public static string ClientDefaultRepoPath
        {
            // Reads without the lock, from a new instance, so the result reflects the file as it
            // is on disk at this moment.
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ClientDefaultRepoPath"] == null)
                {
                    return string.Empty; // Return empty for no Repository path.
                }
                else
                {
                    return config.settings["ClientDefaultRepoPath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Paths are stored trimmed and lower-cased, so '  D:\Repos\Main ' is saved as
                    // 'd:\repos\main'; a null value throws at Trim before the file is opened.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    // An absent key is added and an existing one is overwritten; path setters save
                    // the file even when the value is unchanged.
                    if (config.settings["ClientDefaultRepoPath"] == null)
                    {
                        config.settings.Add("ClientDefaultRepoPath", value);
                    }
                    else
                    {
                        config.settings["ClientDefaultRepoPath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Default Repo Description for Client/Local Repository
        /// </summary>
        public static string ClientDefaultRepoName
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ClientDefaultRepoName"] == null)
                {
                    return string.Empty; // Return empty for no Repository description.
                }
                else
                {
                    return config.settings["ClientDefaultRepoName"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Names keep their case and are only trimmed, unlike the path settings, so 'My
                    // Repo ' is stored as 'My Repo'.
                    value = value.Trim();
                    UserConfig config = new UserConfig();
                    if (config.settings["ClientDefaultRepoName"] == null)
                    {
                        config.settings.Add("ClientDefaultRepoName", value);
                    }
                    else
                    {
                        // When the trimmed value equals the stored one under an invariant-culture
                        // comparison, the setter returns before Save and leaves the file
                        // untouched; leaving the lock block this way still releases syncRoot.
                        if (string.Compare(value, config.settings["ClientDefaultRepoName"].Value.ToString(), StringComparison.InvariantCulture) == 0)
                        {
                            return;
                        }
                        config.settings["ClientDefaultRepoName"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }
        
        /// <summary>
        /// Gets/Sets Default Repo Path for Server Repository
        /// </summary>
        public static string ServerDefaultRepoPath
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ServerDefaultRepoPath"] == null)
                {
                    return string.Empty; // Return empty for no Repository path.
                }
                else
                {
                    return config.settings["ServerDefaultRepoPath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Same trim and invariant lower-casing as the client default path, applied to
                    // its own key.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerDefaultRepoPath"] == null)
                    {
                        config.settings.Add("ServerDefaultRepoPath", value);
                    }
                    else
                    {
                        config.settings["ServerDefaultRepoPath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Default Repo Description for Server Repository
        /// </summary>
        public static string ServerDefaultRepoName
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ServerDefaultRepoName"] == null)
                {
                    return string.Empty; // Return empty for no Repository description.
                }
                else
                {
                    return config.settings["ServerDefaultRepoName"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    value = value.Trim();
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerDefaultRepoName"] == null)
                    {
                        config.settings.Add("ServerDefaultRepoName", value);
                    }
                    else
                    {
                        // An unchanged name skips the save, so assigning the current value does
                        // not rewrite the file.
                        if (string.Compare(value, config.settings["ServerDefaultRepoName"].Value.ToString(), StringComparison.InvariantCulture) == 0)
                        {
                            return;
                        }
                        config.settings["ServerDefaultRepoName"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Compare Repo Path for Client/Local Repository
        /// </summary>
        public static string ClientCompareRepoPath
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ClientCompareRepoPath"] == null)
                {
                    return string.Empty; // Return empty for no Repository path.
                }
                else
                {
                    return config.settings["ClientCompareRepoPath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Trimmed and lower-cased, so reading back returns lower case whatever case
                    // the caller passed in.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["ClientCompareRepoPath"] == null)
                    {
                        config.settings.Add("ClientCompareRepoPath", value);
                    }
                    else
                    {
                        config.settings["ClientCompareRepoPath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Compare Repo Description for Client/Local Repository
        /// </summary>
        public static string ClientCompareRepoName
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ClientCompareRepoName"] == null)
                {
                    return string.Empty; // Return empty for no Repository description.
                }
                else
                {
                    return config.settings["ClientCompareRepoName"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    value = value.Trim();
                    UserConfig config = new UserConfig();
                    if (config.settings["ClientCompareRepoName"] == null)
                    {
                        config.settings.Add("ClientCompareRepoName", value);
                    }
                    else
                    {
                        // Skips the save when the trimmed name already matches the stored one.
                        if (string.Compare(value, config.settings["ClientCompareRepoName"].Value.ToString(), StringComparison.InvariantCulture) == 0)
                        {
                            return;
                        }
                        config.settings["ClientCompareRepoName"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Compare Repo Path for Server Repository
        /// </summary>
        public static string ServerCompareRepoPath
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ServerCompareRepoPath"] == null)
                {
                    return string.Empty; // Return empty for no Repository path.
                }
                else
                {
                    return config.settings["ServerCompareRepoPath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Stored trimmed and lower-cased like every other path setting.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerCompareRepoPath"] == null)
                    {
                        config.settings.Add("ServerCompareRepoPath", value);
                    }
                    else
                    {
                        config.settings["ServerCompareRepoPath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Compare Repo Description for Server Repository
        /// </summary>
        public static string ServerCompareRepoName
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ServerCompareRepoName"] == null)
                {
                    return string.Empty; // Return empty for no Repository description.
                }
                else
                {
                    return config.settings["ServerCompareRepoName"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    value = value.Trim();
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerCompareRepoName"] == null)
                    {
                        config.settings.Add("ServerCompareRepoName", value);
                    }
                    else
                    {
                        // Returns early without saving when the stored name already equals the
                        // trimmed value.
                        if (string.Compare(value, config.settings["ServerCompareRepoName"].Value.ToString(), StringComparison.InvariantCulture) == 0)
                        {
                            return;
                        }
                        config.settings["ServerCompareRepoName"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Source Repo Path for Client/Local Repository
        /// </summary>
        public static string ClientSourceRepoPath
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ClientSourceRepoPath"] == null)
                {
                    // Unlike the other path getters, an absent key falls back to
                    // Utility.RemoteRepositoryPath rather than an empty string; that fallback is
                    // returned as is, not lower-cased, and is not written to the file.
                    return Utility.RemoteRepositoryPath;
                }
                else
                {
                    return config.settings["ClientSourceRepoPath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Once a value is stored, the getter returns it and no longer consults
                    // Utility.RemoteRepositoryPath.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["ClientSourceRepoPath"] == null)
                    {
                        config.settings.Add("ClientSourceRepoPath", value);
                    }
                    else
                    {
                        config.settings["ClientSourceRepoPath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets Source Repo Path for Server Repository
        /// </summary>
        public static string ServerSourceRepoPath
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["ServerSourceRepoPath"] == null)
                {
                    // Same fallback rule as the client source path: absent key gives
                    // Utility.RemoteRepositoryPath, unsaved and unmodified.
                    return Utility.RemoteRepositoryPath;
                }
                else
                {
                    return config.settings["ServerSourceRepoPath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Trimmed and lower-cased before storing, so later reads return the normalised
                    // form rather than the fallback.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerSourceRepoPath"] == null)
                    {
                        config.settings.Add("ServerSourceRepoPath", value);
                    }
                    else
                    {
                        config.settings["ServerSourceRepoPath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets default for auto check repository setting on the Server.
        /// </summary>
        public static string AutoCheckServerSourceRepo
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["IsAutoCheckServerSourceRepo"] == null)
                {
                    // The default is the text 'true', not a bool, and it is not written to the
                    // file; callers receive a string they must interpret themselves.
                    return "true";
                }
                else
                {
                    return config.settings["IsAutoCheckServerSourceRepo"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Only trimmed, so the stored text keeps its case, e.g. 'True' stays 'True'.
                    value = value.Trim();
                    UserConfig config = new UserConfig();
                    if (config.settings["IsAutoCheckServerSourceRepo"] == null)
                    {
                        config.settings.Add("IsAutoCheckServerSourceRepo", value);
                    }
                    else
                    {
                        // An equal stored value makes the setter return without saving.
                        if (string.Compare(value, config.settings["IsAutoCheckServerSourceRepo"].Value.ToString(), StringComparison.InvariantCulture) == 0)
                        {
                            return;
                        }
                        config.settings["IsAutoCheckServerSourceRepo"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets default for auto check repository setting for client.
        /// </summary>
        public static string AutoCheckClientSourceRepo
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["IsAutoCheckClientSourceRepo"] == null)
                {
                    // Same default as the server flag: the text 'true' when the key is absent.
                    return "true";
                }
                else
                {
                    return config.settings["IsAutoCheckClientSourceRepo"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Trimmed but not lower-cased, so the case given by the caller is what gets
                    // stored.
                    value = value.Trim();
                    UserConfig config = new UserConfig();
                    if (config.settings["IsAutoCheckClientSourceRepo"] == null)
                    {
                        config.settings.Add("IsAutoCheckClientSourceRepo", value);
                    }
                    else
                    {
                        // Assigning the already stored text leaves the file untouched.
                        if (string.Compare(value, config.settings["IsAutoCheckClientSourceRepo"].Value.ToString(), StringComparison.InvariantCulture) == 0)
                        {
                            return;
                        }
                        config.settings["IsAutoCheckClientSourceRepo"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets the interval in minutes for the auto check repository setting.
        /// </summary>
        public static double AutoCheckSourceRepoIntervalMins
        {
            // Read-only here; the value only changes when the key is edited in the file directly.
            get
            {
                UserConfig config = new UserConfig();
                KeyValueConfigurationElement element = config.settings["AutoCheckSourceRepoIntervalMins"];
                // Starts at 0 so that an absent key and a failed parse both reach the same
                // fallback below.
                double minutes = 0;
                if (element != null)
                {
                    // TryParse uses the current culture and sets minutes to 0 when the text is not
                    // a number, so 'abc' gives 0.
                    double.TryParse(element.Value.ToString(), out minutes);
                }
                // Any nonzero result is returned as is, including negatives: '15' gives 15 and
                // '-5' gives -5, while an absent key, unparseable text or '0' all give 60.
                if (minutes != 0)
                    return minutes;
                return 60;
            }
        }

        /// <summary>
        /// Gets/Sets default for show welcome when tool starts - CLient.
        /// </summary>
        public static bool ClientShowWelcome
        {
            get
            {
                UserConfig config = new UserConfig();
                KeyValueConfigurationElement element = config.settings["ClientShowWelcome"];
                // An absent key reads as true.
                Boolean show = true;
                if (element != null)
                {
                    // Boolean.TryParse sets show to false when it fails, so a present but
                    // unreadable value such as 'yes' reads as false rather than the default true;
                    // 'True' and 'false' parse regardless of case.
                    Boolean.TryParse(element.Value.ToString(), out show);
                }
                return show;
            }
            set
            {
                lock (syncRoot)
                {
                    UserConfig config = new UserConfig();
                    if (config.settings["ClientShowWelcome"] == null)
                    {
                        // bool.ToString() writes 'True' or 'False', which the getter's TryParse
                        // reads back, so no trimming or lower-casing is needed here.
                        config.settings.Add("ClientShowWelcome", value.ToString());
                    }
                    else
                    {
                        // Bool setters have no equality check, so every assignment rewrites the
                        // file.
                        config.settings["ClientShowWelcome"].Value = value.ToString();
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets default for show welcome when tool starts - Server.
        /// </summary>
        public static bool ServerShowWelcome
        {
            get
            {
                UserConfig config = new UserConfig();
                KeyValueConfigurationElement element = config.settings["ServerShowWelcome"];
                // Absent key means true; present but unparseable text means false, as with the
                // client flag.
                Boolean show = true;
                if (element != null)
                {
                    Boolean.TryParse(element.Value.ToString(), out show);
                }
                return show;
            }
            set
            {
                lock (syncRoot)
                {
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerShowWelcome"] == null)
                    {
                        // Stored as 'True' or 'False' from bool.ToString().
                        config.settings.Add("ServerShowWelcome", value.ToString());
                    }
                    else
                    {
                        config.settings["ServerShowWelcome"].Value = value.ToString();
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets default for welcome window expanded state - CLient.
        /// </summary>
        public static bool ClientWelcomeExpanded
        {
            get
            {
                UserConfig config = new UserConfig();
                KeyValueConfigurationElement element = config.settings["ClientWelcomeExpanded"];
                // An absent key reads as expanded.
                Boolean expanded = true;
                if (element != null)
                {
                    // A failed parse leaves expanded false, so a corrupt entry collapses the
                    // window rather than using the default.
                    Boolean.TryParse(element.Value.ToString(), out expanded);
                }
                return expanded;
            }
            set
            {
                lock (syncRoot)
                {
                    UserConfig config = new UserConfig();
                    if (config.settings["ClientWelcomeExpanded"] == null)
                    {
                        config.settings.Add("ClientWelcomeExpanded", value.ToString());
                    }
                    else
                    {
                        // Saved on every assignment, even when the stored text is already the
                        // same.
                        config.settings["ClientWelcomeExpanded"].Value = value.ToString();
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets default for welcome window expanded state - Server.
        /// </summary>
        public static bool ServerWelcomeExpanded
        {
            get
            {
                UserConfig config = new UserConfig();
                KeyValueConfigurationElement element = config.settings["ServerWelcomeExpanded"];
                // Absent key gives true; unparseable text gives false.
                Boolean expanded = true;
                if (element != null)
                {
                    Boolean.TryParse(element.Value.ToString(), out expanded);
                }
                return expanded;
            }
            set
            {
                lock (syncRoot)
                {
                    UserConfig config = new UserConfig();
                    if (config.settings["ServerWelcomeExpanded"] == null)
                    {
                        config.settings.Add("ServerWelcomeExpanded", value.ToString());
                    }
                    else
                    {
                        // Written as 'True' or 'False' and saved unconditionally.
                        config.settings["ServerWelcomeExpanded"].Value = value.ToString();
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Get/Set ProxyServerURI
        /// </summary>
        public static string ProxyServerURI
        {
            get
            {
                UserConfig config = new UserConfig();

                if (config.settings["ProxyURI"] == null)
                {
                    // An absent key gives an empty string, not null.
                    return string.Empty;
                }
                else
                {
                    // The stored text is lower-cased again on read, with the current culture, so
                    // an entry edited by hand in the file also comes back in lower case.
                    return config.settings["ProxyURI"].Value.ToString().ToLower();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["ProxyURI"] == null)
                    {
                        config.settings.Add("ProxyURI", value);
                    }
                    else
                    {
                        config.settings["ProxyURI"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Get/Set UseProxy
        /// </summary>
        public static string UseProxy
        {
            get
            {
                UserConfig config = new UserConfig();

                if (config.settings["UseProxy"] == null)
                {
                    // An absent key gives an empty string rather than 'true' or 'false', so
                    // callers must treat empty as a third state.
                    return string.Empty;
                }
                else
                {
                    return config.settings["UseProxy"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Lower-cased on write, so 'True' is stored as 'true'; the getter returns the
                    // stored text without further changes.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["UseProxy"] == null)
                    {
                        config.settings.Add("UseProxy", value);
                    }
                    else
                    {
                        config.settings["UseProxy"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Get/Set DoNotCheckUpdate, use to control update checker
        /// </summary>
        public static string DoNotCheckUpdate
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["DoNotCheckUpdate"] == null)
                {
                    // Empty string when the key has never been written.
                    return string.Empty;
                }
                else
                {
                    return config.settings["DoNotCheckUpdate"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Trimmed and lower-cased before storing, like UseProxy, and saved even when
                    // unchanged.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["DoNotCheckUpdate"] == null)
                    {
                        config.settings.Add("DoNotCheckUpdate", value);
                    }
                    else
                    {
                        config.settings["DoNotCheckUpdate"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets/Sets FileStore Folder path
        /// </summary>
        public static string FileStorePath
        {
            get
            {
                UserConfig config = new UserConfig();
                if (config.settings["FileStorePath"] == null)
                {
                    // An absent key yields DefaultFileStorePath, which can create directories on
                    // disk; the computed default is not saved into the file.
                    return UserConfig.DefaultFileStorePath;
                }
                else
                {
                    return config.settings["FileStorePath"].Value.ToString();
                }
            }
            set
            {
                lock (syncRoot)
                {
                    // Trailing backslashes go first, so 'C:\Store\' becomes 'C:\Store' and then
                    // 'c:\store', and a bare 'C:\' ends up as 'c:'.
                    value = value.TrimEnd('\\');//Trim last "\\" for root directory.
                    value = value.Trim().ToLowerInvariant();
                    UserConfig config = new UserConfig();
                    if (config.settings["FileStorePath"] == null)
                    {
                        config.settings.Add("FileStorePath", value);
                    }
                    else
                    {
                        config.settings["FileStorePath"].Value = value;
                    }
                    UserConfig.Save(config);
                }
            }
        }

        /// <summary>
        /// Gets Default FileStorePath
        /// </summary>
        public static string DefaultFileStorePath
        {
            get
            {
                // The current user's local application data folder is the preferred parent for the
                // store.
                DirectoryInfo folder = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                if (folder.Exists)
                {
                    // E.g. with a local data folder of C:\Data the candidate is
                    // C:\Data\RepositoryManager\FileStore.
                    string backupPath = folder.FullName + "\\RepositoryManager\\FileStore";
                    // Reading this property creates the folder when it is missing, so a first read
                    // has a disk side effect.
                    if (!Directory.Exists(backupPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(backupPath);
                            return backupPath;
                        }
                        catch (Exception)
                        {
                            // If creation under local data fails, the relative path
                            // 'RepositoryManager\FileStore' is used, which resolves against the
                            // process's current working directory rather than any fixed location.
                            try
                            {
                                Directory.CreateDirectory("RepositoryManager\\FileStore");
                                return "RepositoryManager\\FileStore";
                            }
                            catch (Exception)
                            { 
                                // When both attempts fail the empty string is returned, so callers
                                // must handle an empty path.
                                return "";
                            }
                        }
                    }
                    else
                    {
                        // An existing folder is returned as is, without trying to create or test
                        // it further.
                        return backupPath;
                    }
                }
                else
                {
                    // No local data folder: goes straight to the relative fallback under the
                    // current working directory.
                    try
                    {
                        Directory.CreateDirectory("RepositoryManager\\FileStore");
                        return "RepositoryManager\\FileStore";
                    }
                    catch (Exception)
                    {
                        // Failure to create the relative folder also yields an empty string.
                        return "";
                    }
                }
            }
        }
    }
}
