namespace SpeechExecLogTool.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SpeechExecLogTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   The built-in SpeechExec log components (DSLogTool XML: T_SubComponents rows by parent;
        ///   "@app_name" stands for the application type name).
        /// </summary>
        internal static string SELogComponents {
            get {
                return ResourceManager.GetString("SELogComponents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The driver log components (DSLogTool XML: T_SubComponents rows by driver group).
        /// </summary>
        internal static string DriverLogComponents {
            get {
                return ResourceManager.GetString("DriverLogComponents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Image of the grid's browse buttons.
        /// </summary>
        internal static System.Drawing.Bitmap ButtonBrowse {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ButtonBrowse", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Image of the folder browse button.
        /// </summary>
        internal static System.Drawing.Bitmap browse_for_folder_normal_20x20 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("browse_for_folder_normal_20x20", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Image of the folder browse button under the mouse.
        /// </summary>
        internal static System.Drawing.Bitmap browse_for_folder_hottrack_20x20 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("browse_for_folder_hottrack_20x20", resourceCulture)));
            }
        }
    }
}
