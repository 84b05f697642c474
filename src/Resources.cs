/*
 * Gives typed access to the library's embedded resources. Strings come from a ResourceManager that
 * is created on first use and looked up under Culture, while the spinner image is read straight
 * from the assembly's manifest stream.
 */
namespace Telbeno.Lmo.Helper {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on the first call and reused after that.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbeno.Lmo.Helper.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// While Culture is null, GetString falls back to the current UI culture; setting it
        /// changes what every string property below returns.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The spinner shown while the preferences load, embedded as Images/PrefrencesWait.gif.
        /// </summary>
        internal static global::System.Drawing.Bitmap PrefrencesWait {
            get {
                // Each call decodes a new Bitmap, which the caller must dispose. A wrong resource
                // name gives a null stream, and the Bitmap constructor then throws.
                return new global::System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Telbeno.Lmo.Helper.Images.PrefrencesWait.gif"));
            }
        }
        
        internal static string CollectionNullFailureMsg {
            get {
                // GetString returns null when the resources have no string of this name, so
                // callers get null rather than an exception; the same holds for the other messages
                // below.
                return ResourceManager.GetString("CollectionNullFailureMsg", resourceCulture);
            }
        }
        
        internal static string CookieContainerNullFailureMsg {
            get {
                return ResourceManager.GetString("CookieContainerNullFailureMsg", resourceCulture);
            }
        }
        
        internal static string TelbenoCookieFoundFailureMsg {
            get {
                return ResourceManager.GetString("TelbenoCookieFoundFailureMsg", resourceCulture);
            }
        }
        
        internal static string UriCookieContainerFailureMsg {
            get {
                return ResourceManager.GetString("UriCookieContainerFailureMsg", resourceCulture);
            }
        }
    }
}
