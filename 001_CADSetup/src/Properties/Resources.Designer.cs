namespace CAD_Setup.Properties {
    
    
    /// <summary>
    ///   The program's pictures (Resources.resx): blank placeholders.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CAD_Setup.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Icon alnono2 {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("alnono2")));
            }
        }
        
        internal static System.Drawing.Bitmap ALNONO_C {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ALNONO_C")));
            }
        }
    }
}
