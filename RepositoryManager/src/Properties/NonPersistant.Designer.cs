namespace RepositoryManager.Properties {
    
    
    /// <summary>
    /// Settings that live only for the session: the program never calls Save on them.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class NonPersistant : global::System.Configuration.ApplicationSettingsBase {
        
        private static NonPersistant defaultInstance = ((NonPersistant)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new NonPersistant())));
        
        public static NonPersistant Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowBundleDisclaimer {
            get {
                return ((bool)(this["ShowBundleDisclaimer"]));
            }
            set {
                this["ShowBundleDisclaimer"] = value;
            }
        }
    }
}
