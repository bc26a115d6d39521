namespace ixderia.Properties {
    
    
    /// <summary>
    ///   The plot choices FormAP remembers between runs (user settings).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string paper_size {
            get { return ((string)(this["paper_size"])); }
            set { this["paper_size"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string plot_scale {
            get { return ((string)(this["plot_scale"])); }
            set { this["plot_scale"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string plot_ban {
            get { return ((string)(this["plot_ban"])); }
            set { this["plot_ban"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectLayout {
            get { return ((string)(this["SelectLayout"])); }
            set { this["SelectLayout"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string lingue {
            get { return ((string)(this["lingue"])); }
            set { this["lingue"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string asas {
            get { return ((string)(this["asas"])); }
            set { this["asas"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string boza {
            get { return ((string)(this["boza"])); }
            set { this["boza"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssvvss {
            get { return ((string)(this["ssvvss"])); }
            set { this["ssvvss"] = value; }
        }
    }
}
