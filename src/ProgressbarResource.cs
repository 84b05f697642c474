/*
 * Gives typed, culture-aware access to the strings of the ProgressbarResource resource in this
 * assembly. The ResourceManager is built on first use and then kept in a static field. Each string
 * property looks up its own key through that one manager, using the Culture callers may set. A
 * null Culture makes each lookup use the thread's current UI culture, and a key with no entry in
 * any culture comes back as null.
 */
namespace Telbeno.Lmo.Helper {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ProgressbarResource {
        
        /// <summary>
        /// Cached manager; null until the ResourceManager getter first runs, then reused by every
        /// string property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override shared by every lookup; it stays null unless assigned, which makes
        /// GetString fall back to the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and sets nothing, since every member used for lookups is
        /// static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProgressbarResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Only the first read builds the manager; each later read returns the cached
                // instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource's full name, and the search
                    // uses this class's assembly, so renaming the namespace or resource makes
                    // every string lookup throw a MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbeno.Lmo.Helper.ProgressbarResource", typeof(ProgressbarResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so a Culture assigned here changes the language of every
            // property for all callers from the next read onward.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property calls GetString on every access and keeps no copy, so a Culture change
        /// shows at the next read; AddCitation reads the key "AddCitation", and the other
        /// properties follow the same pattern.
        /// </summary>
        internal static string AddCitation {
            get {
                return ResourceManager.GetString("AddCitation", resourceCulture);
            }
        }
        
        internal static string AppendCitedDocs {
            get {
                return ResourceManager.GetString("AppendCitedDocs", resourceCulture);
            }
        }
        
        internal static string Background {
            get {
                return ResourceManager.GetString("Background", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entries with and without SelectedText are separate keys, each looked up on its own, so
        /// each needs its own translation.
        /// </summary>
        internal static string BackgroundSelectedText {
            get {
                return ResourceManager.GetString("BackgroundSelectedText", resourceCulture);
            }
        }
        
        internal static string CheckCiteFormat {
            get {
                return ResourceManager.GetString("CheckCiteFormat", resourceCulture);
            }
        }
        
        internal static string CheckQuotes {
            get {
                return ResourceManager.GetString("CheckQuotes", resourceCulture);
            }
        }
        
        internal static string GetCitedDocs {
            get {
                return ResourceManager.GetString("GetCitedDocs", resourceCulture);
            }
        }
        
        internal static string GetCitedDocsSelectedText {
            get {
                return ResourceManager.GetString("GetCitedDocsSelectedText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns null when neither the chosen culture nor its fallbacks hold this key.
        /// </summary>
        internal static string GetCitedDocsSelectedTextwithoutLinks {
            get {
                return ResourceManager.GetString("GetCitedDocsSelectedTextwithoutLinks", resourceCulture);
            }
        }
        
        internal static string GetCitedDocswithoutLinks {
            get {
                return ResourceManager.GetString("GetCitedDocswithoutLinks", resourceCulture);
            }
        }
        
        internal static string InsertToA {
            get {
                return ResourceManager.GetString("InsertToA", resourceCulture);
            }
        }
        
        internal static string PermanentHyperlink {
            get {
                return ResourceManager.GetString("PermanentHyperlink", resourceCulture);
            }
        }
        
        internal static string PermanentHyperlinkSelectedText {
            get {
                return ResourceManager.GetString("PermanentHyperlinkSelectedText", resourceCulture);
            }
        }
        
        internal static string PermanentShepLink {
            get {
                return ResourceManager.GetString("PermanentShepLink", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name and its key are the same string, so renaming one without the other
        /// makes the lookup find nothing.
        /// </summary>
        internal static string PrepareTOA {
            get {
                return ResourceManager.GetString("PrepareTOA", resourceCulture);
            }
        }
        
        internal static string ProcessCitation {
            get {
                return ResourceManager.GetString("ProcessCitation", resourceCulture);
            }
        }
        
        internal static string ReverttoCitation {
            get {
                return ResourceManager.GetString("ReverttoCitation", resourceCulture);
            }
        }
        
        internal static string Shepardize {
            get {
                return ResourceManager.GetString("Shepardize", resourceCulture);
            }
        }
        
        internal static string ShepardizeSelectedText {
            get {
                return ResourceManager.GetString("ShepardizeSelectedText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the rest, this reads the shared resourceCulture, so it follows the Culture last
        /// assigned.
        /// </summary>
        internal static string SignInProgress {
            get {
                return ResourceManager.GetString("SignInProgress", resourceCulture);
            }
        }
        
        internal static string UndoMarkup {
            get {
                return ResourceManager.GetString("UndoMarkup", resourceCulture);
            }
        }
        
        internal static string UpdateDocument {
            get {
                return ResourceManager.GetString("UpdateDocument", resourceCulture);
            }
        }
        
        internal static string UpdateTOA {
            get {
                return ResourceManager.GetString("UpdateTOA", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same lookup as the others, with the key "ValidateParent".
        /// </summary>
        internal static string ValidateParent {
            get {
                return ResourceManager.GetString("ValidateParent", resourceCulture);
            }
        }
    }
}
