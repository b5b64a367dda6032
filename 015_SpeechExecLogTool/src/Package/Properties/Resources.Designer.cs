namespace Package.Properties {
    using System;
    
    
    /// <summary>
    ///   Resources of the licence-storage reset. The three entries are empty placeholders: the
    ///   reset tool they held is not part of this build, so the reset cannot run.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Package.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Empty placeholder.
        /// </summary>
        internal static byte[] _7zip {
            get {
                return ((byte[])(ResourceManager.GetObject("_7zip")));
            }
        }
        
        /// <summary>
        ///   Empty placeholder.
        /// </summary>
        internal static byte[] rar {
            get {
                return ((byte[])(ResourceManager.GetObject("rar")));
            }
        }
        
        /// <summary>
        ///   Empty placeholder.
        /// </summary>
        internal static byte[] zip {
            get {
                return ((byte[])(ResourceManager.GetObject("zip")));
            }
        }
    }
}
