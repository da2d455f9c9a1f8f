/*
 * Serves a fixed set of localized text entries, each read on demand as a string from one embedded
 * resource set whose base name is ObbeBex.Strings_zh. A single static ResourceManager is created
 * on the first property read and reused by every later lookup. A static culture field, null unless
 * Culture is assigned, decides which culture each lookup asks for. Each string property passes its
 * own name as the key together with that culture, so the result follows the usual resource
 * fallback from a specific culture to its parents and finally to the neutral resources. No call
 * order is required, because reading any property builds the manager first.
 */
namespace ObbeBex {
    /// <summary>
    /// Every member apart from the empty constructor is static, so callers use the type name and
    /// never need an instance to read a string.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings_zh {
        
        /// <summary>
        /// Cached manager that stays null until the first read of ResourceManager fills it. The
        /// string properties reach it only through that getter and never through the field
        /// directly, which guarantees the lazy creation has run before any lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture handed to each GetString call. While it is null, the manager uses the calling
        /// thread's CurrentUICulture at the moment of each lookup, so two threads with different UI
        /// cultures can get different text for the same property.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Instances carry no state because all data and lookups are static. The attribute silences
        /// the analysis rule about private code that has no callers.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_zh() {
        }
        
        /// <summary>
        /// The Advanced browsable state keeps this out of ordinary completion lists, but it stays
        /// callable by code that needs the raw manager, for example to read a key that has no
        /// property below.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Compares by reference so no overloaded equality runs, and builds a manager only
                // while the field is still null. There is no lock, so two threads arriving
                // together may each construct one and the later assignment wins. Both managers use
                // the same base name and assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Given this base name and this type's assembly, the manager loads
                    // ObbeBex.Strings_zh.resources from the main assembly for neutral text, and
                    // the matching satellite assemblies for specific cultures. If the embedded
                    // resource is renamed without changing this string, every lookup fails with
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObbeBex.Strings_zh", typeof(Strings_zh).Assembly);
                    // The manager is kept for the rest of the process, since nothing here clears
                    // the field. Later changes to Culture reuse the same instance and only change
                    // the culture passed to each lookup.
                    resourceMan = temp;
                }
                // After the first call this returns the same cached instance each time, so the
                // manager's own resource-set cache is shared by all properties.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Lets callers pin lookups to one culture instead of the thread's current UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns whatever was last assigned, or null if nothing was, in which case
                // lookups use CurrentUICulture.
                return resourceCulture;
            }
            set {
                // Because the field is static, assigning here changes every later property read in
                // the whole process, not only on the current thread. Assigning null goes back to
                // per-thread CurrentUICulture. For example, after Culture is set to fr-FR, a read
                // of WAIASMnuFile tries fr-FR, then its parent fr, then the neutral resources, and
                // returns null only if none holds that key.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Looks up the key WAIASGFCfgAllAdapters, the only key with the GFCfg spelling; all the
        /// neighbouring entries use GWCfg. The text must match letter for letter, because the
        /// shared manager does not set IgnoreCase.
        /// </summary>
        internal static string WAIASGFCfgAllAdapters {
            get {
                // Each getter reads resourceCulture at call time rather than capturing it, so
                // changing Culture takes effect on the next read of any property.
                return ResourceManager.GetString("WAIASGFCfgAllAdapters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns null when no culture in the fallback chain holds the key WAIASGWCfgAppName.
        /// Callers that concatenate the result get an empty segment, while callers that dereference
        /// it throw.
        /// </summary>
        internal static string WAIASGWCfgAppName {
            get {
                // GetString throws InvalidOperationException if the resource stored under this key
                // is not a string, so a non-text entry with the same name fails here rather than
                // in the caller.
                return ResourceManager.GetString("WAIASGWCfgAppName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal equals the property name, so renaming the property without editing the
        /// string keeps the old lookup, and renaming the resource entry alone makes this return
        /// null.
        /// </summary>
        internal static string WAIASGWCfgBnEdit {
            get {
                return ResourceManager.GetString("WAIASGWCfgBnEdit", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first numbered entry in the ConnErr series. The digit is part of the key, so
        /// ConnErr1 is looked up exactly as written.
        /// </summary>
        internal static string WAIASGWCfgConnErr1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgConnErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// No caching happens at this level, so each read makes a fresh call to the manager, which
        /// reuses its loaded resource set for repeat lookups in the same culture.
        /// </summary>
        internal static string WAIASGWCfgConnTab {
            get {
                return ResourceManager.GetString("WAIASGWCfgConnTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returned exactly as stored. Any filling of placeholders or splitting into parts is left
        /// to the caller, because the getter only fetches the text.
        /// </summary>
        internal static string WAIASGWCfgCustMsgDlgFilter1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgDlgFilter1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Independent of CustMsgDlgFilter1 above. The two keys are fetched separately and can fall
        /// back to different cultures if only one is translated.
        /// </summary>
        internal static string WAIASGWCfgCustMsgDlgTitle {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgDlgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pairs with CustMsgErr2 below by prefix only. Each numbered key resolves on its own, so a
        /// missing Err2 does not affect Err1.
        /// </summary>
        internal static string WAIASGWCfgCustMsgErr1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second CustMsgErr key. A translation supplied for Err1 but not for this key leaves
        /// this one on the neutral text.
        /// </summary>
        internal static string WAIASGWCfgCustMsgErr2 {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Resolves WAIASGWCfgCustMsgTab through the same static manager and culture as its
        /// siblings.
        /// </summary>
        internal static string WAIASGWCfgCustMsgTab {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// A distinct key from CustMsgDlgTitle despite the shared stem. Each name maps to its own
        /// resource entry.
        /// </summary>
        internal static string WAIASGWCfgCustMsgTitle {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Uses the Wrn1 suffix, which is a separate key family from the Err entries around it. The
        /// suffix matters for matching.
        /// </summary>
        internal static string WAIASGWCfgCustMsgWrn1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgCustMsgWrn1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WAIASGWCfgDefSetMsg for whatever culture is active at the moment of the read.
        /// </summary>
        internal static string WAIASGWCfgDefSetMsg {
            get {
                return ResourceManager.GetString("WAIASGWCfgDefSetMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of two EditErr keys. Reading it before any other property also triggers
        /// creation of the shared manager.
        /// </summary>
        internal static string WAIASGWCfgEditErr1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgEditErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second EditErr key, looked up on its own with no relation enforced by code to
        /// EditErr1.
        /// </summary>
        internal static string WAIASGWCfgEditErr2 {
            get {
                return ResourceManager.GetString("WAIASGWCfgEditErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of three EditTitle keys. The number at the end is the only thing that
        /// separates them.
        /// </summary>
        internal static string WAIASGWCfgEditTitle1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgEditTitle1", resourceCulture);
            }
        }
        
        /// <summary>
        /// EditTitle2 resolves independently of the other two titles.
        /// </summary>
        internal static string WAIASGWCfgEditTitle2 {
            get {
                return ResourceManager.GetString("WAIASGWCfgEditTitle2", resourceCulture);
            }
        }
        
        /// <summary>
        /// EditTitle3 is the last of the series. Adding a fourth needs both a resource entry and a
        /// property in this same pattern.
        /// </summary>
        internal static string WAIASGWCfgEditTitle3 {
            get {
                return ResourceManager.GetString("WAIASGWCfgEditTitle3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up WAIASGWCfgInspAddrTitle. The Insp group from here to InspTab shares only a name
        /// prefix, not any code.
        /// </summary>
        internal static string WAIASGWCfgInspAddrTitle {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspAddrTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the InspEditTitle entry, or null if it is absent from every culture in the
        /// chain.
        /// </summary>
        internal static string WAIASGWCfgInspEditTitle {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspEditTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of three InspErr keys, read through the same static path as every other
        /// property here.
        /// </summary>
        internal static string WAIASGWCfgInspErr1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second InspErr key, read with the current resourceCulture.
        /// </summary>
        internal static string WAIASGWCfgInspErr2 {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The third InspErr key. Its numeric suffix must match the stored entry exactly.
        /// </summary>
        internal static string WAIASGWCfgInspErr3 {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspErr3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches InspPortTitle. Like every getter here, it does not check or convert the stored
        /// value beyond GetString's string requirement.
        /// </summary>
        internal static string WAIASGWCfgInspPortTitle {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspPortTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last key in the Insp group.
        /// </summary>
        internal static string WAIASGWCfgInspTab {
            get {
                return ResourceManager.GetString("WAIASGWCfgInspTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// The only SaveErr key, found under WAIASGWCfgSaveErr1 with the 1 included even though
        /// there is no 2.
        /// </summary>
        internal static string WAIASGWCfgSaveErr1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgSaveErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of two SaveWrn keys.
        /// </summary>
        internal static string WAIASGWCfgSaveWrn1 {
            get {
                return ResourceManager.GetString("WAIASGWCfgSaveWrn1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second SaveWrn key, independent of the first.
        /// </summary>
        internal static string WAIASGWCfgSaveWrn2 {
            get {
                return ResourceManager.GetString("WAIASGWCfgSaveWrn2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of three WAIASMnu keys, which drop the GWCfg part of the prefix used above.
        /// </summary>
        internal static string WAIASMnuFile {
            get {
                return ResourceManager.GetString("WAIASMnuFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up WAIASMnuLanguage. Because the result follows resourceCulture, the text can
        /// change after Culture is reassigned.
        /// </summary>
        internal static string WAIASMnuLanguage {
            get {
                return ResourceManager.GetString("WAIASMnuLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last of the Mnu keys.
        /// </summary>
        internal static string WAIASMnuSettings {
            get {
                return ResourceManager.GetString("WAIASMnuSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the WAIASSysCfg_ family, whose keys contain an underscore after SysCfg. That
        /// underscore is part of each key.
        /// </summary>
        internal static string WAIASSysCfg_WebCfgAppName {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebCfgAppName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WAIASSysCfg_WebCfgAppPath for the active culture.
        /// </summary>
        internal static string WAIASSysCfg_WebCfgAppPath {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebCfgAppPath", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WAIASSysCfg_WebCfgSiteName. A missing entry yields null rather than the key
        /// text.
        /// </summary>
        internal static string WAIASSysCfg_WebCfgSiteName {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebCfgSiteName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up WebSiteDlgCreate. The WebSiteDlg keys that follow share this stem but resolve
        /// one by one.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgCreate {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgCreate", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of seven WebSiteDlgErr keys, numbered 1 to 7 in the lines that follow.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr1 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// WebSiteDlgErr2, a separate entry from Err1.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr2 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// WebSiteDlgErr3, looked up in the same way.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr3 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr3", resourceCulture);
            }
        }
        
        /// <summary>
        /// WebSiteDlgErr4.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr4 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr4", resourceCulture);
            }
        }
        
        /// <summary>
        /// WebSiteDlgErr5. Each numbered key needs its own translation to avoid falling back to
        /// neutral text.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr5 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr5", resourceCulture);
            }
        }
        
        /// <summary>
        /// WebSiteDlgErr6.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr6 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr6", resourceCulture);
            }
        }
        
        /// <summary>
        /// WebSiteDlgErr7, the highest number in this series.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgErr7 {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgErr7", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WebSiteDlgPathDlgTitle, which nests a second Dlg in its name. The key is matched
        /// exactly as written.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgPathDlgTitle {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgPathDlgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up WebSiteDlgSiteName, a key distinct from WAIASSysCfg_WebCfgSiteName above.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgSiteName {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgSiteName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key text ends in SiteOath and is looked up exactly in that form. The resource entry
        /// must be named the same for this to return a value.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgSiteOath {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgSiteOath", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WebSiteDlgSitePort for the current culture.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgSitePort {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgSitePort", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last WebSiteDlg key.
        /// </summary>
        internal static string WAIASSysCfg_WebSiteDlgTitle {
            get {
                return ResourceManager.GetString("WAIASSysCfg_WebSiteDlgTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// WAIASSysCfgInstall has no underscore after SysCfg, unlike the WAIASSysCfg_ group above.
        /// The two spellings are different keys.
        /// </summary>
        internal static string WAIASSysCfgInstall {
            get {
                return ResourceManager.GetString("WAIASSysCfgInstall", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up WAIASSysCfgRemove. Installing and removing are served by separate keys.
        /// </summary>
        internal static string WAIASSysCfgRemove {
            get {
                return ResourceManager.GetString("WAIASSysCfgRemove", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of seventeen CreateErr keys. Because they are ordered as text, Err10 to Err17
        /// come next and Err2 to Err9 follow them.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr1 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr10. Its place right after Err1 comes from text ordering, not from any link
        /// between the two.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr10 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr10", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr11.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr11 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr11", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr12.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr12 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr12", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr13.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr13 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr13", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr14.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr14 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr14", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr15.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr15 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr15", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr16.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr16 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr16", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr17, the highest suffix in the series.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr17 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr17", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr2 resumes the single-digit part of the series after the two-digit keys.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr2 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr3.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr3 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr3", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr4.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr4 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr4", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr5.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr5 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr5", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr6.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr6 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr6", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr7.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr7 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr7", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr8.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr8 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr8", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateErr9, the last CreateErr key.
        /// </summary>
        internal static string WAIASSysCfgWebApp_CreateErr9 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_CreateErr9", resourceCulture);
            }
        }
        
        /// <summary>
        /// Uses the abbreviated suffix DlgTtl1, which must be matched exactly. Spelling it out as
        /// DlgTitle1 would miss the entry.
        /// </summary>
        internal static string WAIASSysCfgWebApp_DlgTtl1 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_DlgTtl1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of three LoadErr keys for WAIASSysCfgWebApp_.
        /// </summary>
        internal static string WAIASSysCfgWebApp_LoadErr1 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_LoadErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// LoadErr2.
        /// </summary>
        internal static string WAIASSysCfgWebApp_LoadErr2 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_LoadErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// LoadErr3.
        /// </summary>
        internal static string WAIASSysCfgWebApp_LoadErr3 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_LoadErr3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of three RemoveErr keys.
        /// </summary>
        internal static string WAIASSysCfgWebApp_RemoveErr1 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_RemoveErr1", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveErr2.
        /// </summary>
        internal static string WAIASSysCfgWebApp_RemoveErr2 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_RemoveErr2", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveErr3, the last key in the WAIAS prefix family.
        /// </summary>
        internal static string WAIASSysCfgWebApp_RemoveErr3 {
            get {
                return ResourceManager.GetString("WAIASSysCfgWebApp_RemoveErr3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the SOLLETIXInLine_ family, the largest group here. Every key in it keeps the
        /// SOLLETIXInLine_ prefix in full.
        /// </summary>
        internal static string SOLLETIXInLine_AccessPrivilege {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AccessPrivilege", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up SOLLETIXInLine_AccountManagement with the current resourceCulture.
        /// </summary>
        internal static string SOLLETIXInLine_AccountManagement {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AccountManagement", resourceCulture);
            }
        }
        
        /// <summary>
        /// A single short key. The manager matches it as a whole, not as a prefix of longer keys.
        /// </summary>
        internal static string SOLLETIXInLine_Active {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Active", resourceCulture);
            }
        }
        
        /// <summary>
        /// AddElement and AddElementToCustom below are separate entries. A lookup for one never
        /// returns the other.
        /// </summary>
        internal static string SOLLETIXInLine_AddElement {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddElement", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches AddElementToCustom on its own.
        /// </summary>
        internal static string SOLLETIXInLine_AddElementToCustom {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddElementToCustom", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up AddEvent.
        /// </summary>
        internal static string SOLLETIXInLine_AddEvent {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddEvent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up AddGroup. Compare it with CreateGroup and EditGroup further down, which are
        /// distinct keys.
        /// </summary>
        internal static string SOLLETIXInLine_AddGroup {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddGroup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches AddItem. It is distinct from CreateItem and EditItem.
        /// </summary>
        internal static string SOLLETIXInLine_AddItem {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches AddSection, distinct from CreateSection and EditSection.
        /// </summary>
        internal static string SOLLETIXInLine_AddSection {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddSection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches AddTab, distinct from CreateTab and EditTab.
        /// </summary>
        internal static string SOLLETIXInLine_AddTab {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches AddUser. It is separate from CreateUser and RemoveUser.
        /// </summary>
        internal static string SOLLETIXInLine_AddUser {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AddUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Administrator for the active culture.
        /// </summary>
        internal static string SOLLETIXInLine_Administrator {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Administrator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up AllowUpdate.
        /// </summary>
        internal static string SOLLETIXInLine_AllowUpdate {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AllowUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        /// The abbreviated key AppLicensingOpts is used exactly as written.
        /// </summary>
        internal static string SOLLETIXInLine_AppLicensingOpts {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AppLicensingOpts", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key AppLicLocalSvrSpec, matched exactly with its abbreviations.
        /// </summary>
        internal static string SOLLETIXInLine_AppLicLocalSvrSpec {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AppLicLocalSvrSpec", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches AppSettings, which is a different key from SaveAppSettings.
        /// </summary>
        internal static string SOLLETIXInLine_AppSettings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_AppSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Author.
        /// </summary>
        internal static string SOLLETIXInLine_Author {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Author", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Backup. BackupMsg and BackupPath that follow are separate keys.
        /// </summary>
        internal static string SOLLETIXInLine_Backup {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Backup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches BackupMsg and returns it unformatted.
        /// </summary>
        internal static string SOLLETIXInLine_BackupMsg {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_BackupMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches BackupPath, distinct from SpecifyBackupPath further down.
        /// </summary>
        internal static string SOLLETIXInLine_BackupPath {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_BackupPath", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Binding.
        /// </summary>
        internal static string SOLLETIXInLine_Binding {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Binding", resourceCulture);
            }
        }
        
        /// <summary>
        /// BlinkingInOnStatus and BlinkingToOnStatus below differ only in the In and To parts, so
        /// each spelling must be kept intact.
        /// </summary>
        internal static string SOLLETIXInLine_BlinkingInOnStatus {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_BlinkingInOnStatus", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches BlinkingToOnStatus.
        /// </summary>
        internal static string SOLLETIXInLine_BlinkingToOnStatus {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_BlinkingToOnStatus", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up BottomMargin. TopMargin and Margin are separate keys.
        /// </summary>
        internal static string SOLLETIXInLine_BottomMargin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_BottomMargin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cancel, CancelChanges and CancelMessage are three independent lookups.
        /// </summary>
        internal static string SOLLETIXInLine_Cancel {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CancelChanges.
        /// </summary>
        internal static string SOLLETIXInLine_CancelChanges {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CancelChanges", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CancelMessage, which is separate from Message further down.
        /// </summary>
        internal static string SOLLETIXInLine_CancelMessage {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CancelMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Category.
        /// </summary>
        internal static string SOLLETIXInLine_Category {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Category", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up CellSupervisor. The Config variant next is a different key.
        /// </summary>
        internal static string SOLLETIXInLine_CellSupervisor {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CellSupervisor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CellSupervisorConfig.
        /// </summary>
        internal static string SOLLETIXInLine_CellSupervisorConfig {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CellSupervisorConfig", resourceCulture);
            }
        }
        
        /// <summary>
        /// A Failed key that pairs by name with the Success key next. The code does not link the
        /// two.
        /// </summary>
        internal static string SOLLETIXInLine_CEventConfigFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CEventConfigFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CEventConfigSuccess.
        /// </summary>
        internal static string SOLLETIXInLine_CEventConfigSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CEventConfigSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Clean.
        /// </summary>
        internal static string SOLLETIXInLine_Clean {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Clean", resourceCulture);
            }
        }
        
        /// <summary>
        /// ColumnNum is a separate key from NumberOfColumns further down.
        /// </summary>
        internal static string SOLLETIXInLine_ColumnNum {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ColumnNum", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Comments.
        /// </summary>
        internal static string SOLLETIXInLine_Comments {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Comments", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CommunicationPort, which is distinct from Port and PortNum.
        /// </summary>
        internal static string SOLLETIXInLine_CommunicationPort {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CommunicationPort", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Components.
        /// </summary>
        internal static string SOLLETIXInLine_Components {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Components", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ConfigFiles.
        /// </summary>
        internal static string SOLLETIXInLine_ConfigFiles {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ConfigFiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ConfigLayout, separate from DisplayLayout.
        /// </summary>
        internal static string SOLLETIXInLine_ConfigLayout {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ConfigLayout", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the ConfigRestore pair.
        /// </summary>
        internal static string SOLLETIXInLine_ConfigRestoreFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ConfigRestoreFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the ConfigRestore pair.
        /// </summary>
        internal static string SOLLETIXInLine_ConfigRestoreSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ConfigRestoreSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up ConfirmPassword. The password keys in this class each resolve on their own.
        /// </summary>
        internal static string SOLLETIXInLine_ConfirmPassword {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ConfirmPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CreateAccount.
        /// </summary>
        internal static string SOLLETIXInLine_CreateAccount {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// CreateDB uses uppercase DB and is matched exactly, unlike the Db spelling in keys such
        /// as DbName.
        /// </summary>
        internal static string SOLLETIXInLine_CreateDB {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateDB", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CreateGroup.
        /// </summary>
        internal static string SOLLETIXInLine_CreateGroup {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateGroup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CreateItem.
        /// </summary>
        internal static string SOLLETIXInLine_CreateItem {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CreateSection.
        /// </summary>
        internal static string SOLLETIXInLine_CreateSection {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateSection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CreateTab.
        /// </summary>
        internal static string SOLLETIXInLine_CreateTab {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CreateUser, distinct from AddUser.
        /// </summary>
        internal static string SOLLETIXInLine_CreateUser {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CreateUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up CSWebApp with its leading capitals kept.
        /// </summary>
        internal static string SOLLETIXInLine_CSWebApp {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CSWebApp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up CurrentPage.
        /// </summary>
        internal static string SOLLETIXInLine_CurrentPage {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CurrentPage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CustomEvent starts a run of keys with the same stem. Each one resolves independently.
        /// </summary>
        internal static string SOLLETIXInLine_CustomEvent {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CustomEvent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CustomEventsEditor.
        /// </summary>
        internal static string SOLLETIXInLine_CustomEventsEditor {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CustomEventsEditor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CustomEventsFileExist.
        /// </summary>
        internal static string SOLLETIXInLine_CustomEventsFileExist {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CustomEventsFileExist", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches CustomEventsMessage.
        /// </summary>
        internal static string SOLLETIXInLine_CustomEventsMessage {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_CustomEventsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Database. It is distinct from DatabaseOption next.
        /// </summary>
        internal static string SOLLETIXInLine_Database {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Database", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DatabaseOption.
        /// </summary>
        internal static string SOLLETIXInLine_DatabaseOption {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DatabaseOption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up DataType.
        /// </summary>
        internal static string SOLLETIXInLine_DataType {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DataType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DbAccess.
        /// </summary>
        internal static string SOLLETIXInLine_DbAccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbAccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the DBBackup pair, spelled with uppercase DB.
        /// </summary>
        internal static string SOLLETIXInLine_DBBackupFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DBBackupFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the DBBackup pair.
        /// </summary>
        internal static string SOLLETIXInLine_DBBackupSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DBBackupSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up DbConnection. DbConnectionMissing next is its own entry.
        /// </summary>
        internal static string SOLLETIXInLine_DbConnection {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbConnection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DbConnectionMissing.
        /// </summary>
        internal static string SOLLETIXInLine_DbConnectionMissing {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbConnectionMissing", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DbCreation, which is different from CreateDB.
        /// </summary>
        internal static string SOLLETIXInLine_DbCreation {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbCreation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up DbDetails.
        /// </summary>
        internal static string SOLLETIXInLine_DbDetails {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbDetails", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DbLoginID with its uppercase ID.
        /// </summary>
        internal static string SOLLETIXInLine_DbLoginID {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbLoginID", resourceCulture);
            }
        }
        
        /// <summary>
        /// DbLookup and DbLookup1 below are two entries. The trailing 1 makes a separate key.
        /// </summary>
        internal static string SOLLETIXInLine_DbLookup {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbLookup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DbLookup1.
        /// </summary>
        internal static string SOLLETIXInLine_DbLookup1 {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbLookup1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up DbName, separate from RestoreDBName.
        /// </summary>
        internal static string SOLLETIXInLine_DbName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up DbOwner.
        /// </summary>
        internal static string SOLLETIXInLine_DbOwner {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbOwner", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the DBRestore pair.
        /// </summary>
        internal static string SOLLETIXInLine_DBRestoreFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DBRestoreFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the DBRestore pair.
        /// </summary>
        internal static string SOLLETIXInLine_DBRestoreSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DBRestoreSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up DbSummary.
        /// </summary>
        internal static string SOLLETIXInLine_DbSummary {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DbSummary", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Default. The Default-prefixed keys after it are separate entries.
        /// </summary>
        internal static string SOLLETIXInLine_Default {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Default", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DefaultDisplay.
        /// </summary>
        internal static string SOLLETIXInLine_DefaultDisplay {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DefaultDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DefaultStrings.
        /// </summary>
        internal static string SOLLETIXInLine_DefaultStrings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DefaultStrings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DefaultView.
        /// </summary>
        internal static string SOLLETIXInLine_DefaultView {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DefaultView", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Delete.
        /// </summary>
        internal static string SOLLETIXInLine_Delete {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Description.
        /// </summary>
        internal static string SOLLETIXInLine_Description {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Display and DisplayLayout are distinct keys.
        /// </summary>
        internal static string SOLLETIXInLine_Display {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Display", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DisplayLayout.
        /// </summary>
        internal static string SOLLETIXInLine_DisplayLayout {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DisplayLayout", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches DuplicatedCustomEvent.
        /// </summary>
        internal static string SOLLETIXInLine_DuplicatedCustomEvent {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_DuplicatedCustomEvent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Edit. Each EditX key after it is independent.
        /// </summary>
        internal static string SOLLETIXInLine_Edit {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EditGroup.
        /// </summary>
        internal static string SOLLETIXInLine_EditGroup {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EditGroup", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EditItem.
        /// </summary>
        internal static string SOLLETIXInLine_EditItem {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EditItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EditSection.
        /// </summary>
        internal static string SOLLETIXInLine_EditSection {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EditSection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EditTab.
        /// </summary>
        internal static string SOLLETIXInLine_EditTab {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EditTab", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up ElementName.
        /// </summary>
        internal static string SOLLETIXInLine_ElementName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ElementName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Email, which is separate from SendersEmail.
        /// </summary>
        internal static string SOLLETIXInLine_Email {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Email", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EnableUpdateButton.
        /// </summary>
        internal static string SOLLETIXInLine_EnableUpdateButton {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EnableUpdateButton", resourceCulture);
            }
        }
        
        /// <summary>
        /// EndingPort pairs by name with StartingPort further down, but the two lookups are
        /// unrelated in code.
        /// </summary>
        internal static string SOLLETIXInLine_EndingPort {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EndingPort", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up EntryBlank.
        /// </summary>
        internal static string SOLLETIXInLine_EntryBlank {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EntryBlank", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of five Error-prefixed keys in this stretch. Each resolves separately.
        /// </summary>
        internal static string SOLLETIXInLine_ErrorCheckConstraints {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ErrorCheckConstraints", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ErrorDeleteData.
        /// </summary>
        internal static string SOLLETIXInLine_ErrorDeleteData {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ErrorDeleteData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ErrorDisableTriggers.
        /// </summary>
        internal static string SOLLETIXInLine_ErrorDisableTriggers {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ErrorDisableTriggers", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ErrorDropConstraints.
        /// </summary>
        internal static string SOLLETIXInLine_ErrorDropConstraints {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ErrorDropConstraints", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ErrorEnableTriggers.
        /// </summary>
        internal static string SOLLETIXInLine_ErrorEnableTriggers {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ErrorEnableTriggers", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Errors, which is distinct from the Error-prefixed keys.
        /// </summary>
        internal static string SOLLETIXInLine_Errors {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Errors", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Event. EventBus and EventData are separate entries.
        /// </summary>
        internal static string SOLLETIXInLine_Event {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Event", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EventBus.
        /// </summary>
        internal static string SOLLETIXInLine_EventBus {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EventBus", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EventBusConfiguration.
        /// </summary>
        internal static string SOLLETIXInLine_EventBusConfiguration {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EventBusConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches EventData.
        /// </summary>
        internal static string SOLLETIXInLine_EventData {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_EventData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Everybody.
        /// </summary>
        internal static string SOLLETIXInLine_Everybody {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Everybody", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up ExistingUser.
        /// </summary>
        internal static string SOLLETIXInLine_ExistingUser {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ExistingUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// Exit and ExitMessage are two lookups.
        /// </summary>
        internal static string SOLLETIXInLine_Exit {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Exit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ExitMessage.
        /// </summary>
        internal static string SOLLETIXInLine_ExitMessage {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ExitMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up ExpandAll.
        /// </summary>
        internal static string SOLLETIXInLine_ExpandAll {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up FieldName.
        /// </summary>
        internal static string SOLLETIXInLine_FieldName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_FieldName", resourceCulture);
            }
        }
        
        /// <summary>
        /// FileName and FileName2 are separate keys, so the 2 must be kept.
        /// </summary>
        internal static string SOLLETIXInLine_FileName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_FileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches FileName2.
        /// </summary>
        internal static string SOLLETIXInLine_FileName2 {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_FileName2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up FilterOption.
        /// </summary>
        internal static string SOLLETIXInLine_FilterOption {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_FilterOption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up First.
        /// </summary>
        internal static string SOLLETIXInLine_First {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_First", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Footer.
        /// </summary>
        internal static string SOLLETIXInLine_Footer {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Footer", resourceCulture);
            }
        }
        
        /// <summary>
        /// GroupName and GroupTitle resolve separately.
        /// </summary>
        internal static string SOLLETIXInLine_GroupName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_GroupName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches GroupTitle.
        /// </summary>
        internal static string SOLLETIXInLine_GroupTitle {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_GroupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Header and Header_Image are distinct. The underscore is part of the second key.
        /// </summary>
        internal static string SOLLETIXInLine_Header {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Header", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches Header_Image.
        /// </summary>
        internal static string SOLLETIXInLine_Header_Image {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Header_Image", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Height.
        /// </summary>
        internal static string SOLLETIXInLine_Height {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Height", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Horizontal. Vertical is its own key further down.
        /// </summary>
        internal static string SOLLETIXInLine_Horizontal {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Horizontal", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches IDPort.
        /// </summary>
        internal static string SOLLETIXInLine_IDPort {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_IDPort", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Info.
        /// </summary>
        internal static string SOLLETIXInLine_Info {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Info", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches InitialDB.
        /// </summary>
        internal static string SOLLETIXInLine_InitialDB {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_InitialDB", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up InputName.
        /// </summary>
        internal static string SOLLETIXInLine_InputName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_InputName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Integrator and SystemIntegrator are distinct keys.
        /// </summary>
        internal static string SOLLETIXInLine_Integrator {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Integrator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches InvalidPortForSmtp.
        /// </summary>
        internal static string SOLLETIXInLine_InvalidPortForSmtp {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_InvalidPortForSmtp", resourceCulture);
            }
        }
        
        /// <summary>
        /// ItemDescOption and ItemDescriptionUsed below use different spellings of the same stem,
        /// and each must match its own entry.
        /// </summary>
        internal static string SOLLETIXInLine_ItemDescOption {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ItemDescOption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ItemDescriptionUsed.
        /// </summary>
        internal static string SOLLETIXInLine_ItemDescriptionUsed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ItemDescriptionUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Language, separate from OtherLanguage.
        /// </summary>
        internal static string SOLLETIXInLine_Language {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Language", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches LedSettings.
        /// </summary>
        internal static string SOLLETIXInLine_LedSettings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_LedSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches LicUseLocal.
        /// </summary>
        internal static string SOLLETIXInLine_LicUseLocal {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_LicUseLocal", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Local.
        /// </summary>
        internal static string SOLLETIXInLine_Local {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Local", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches LocalizeDisplay.
        /// </summary>
        internal static string SOLLETIXInLine_LocalizeDisplay {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_LocalizeDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches LoginCreationFailed. No matching Success key appears among these properties.
        /// </summary>
        internal static string SOLLETIXInLine_LoginCreationFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_LoginCreationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Margin.
        /// </summary>
        internal static string SOLLETIXInLine_Margin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Margin", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of three MB-prefixed keys.
        /// </summary>
        internal static string SOLLETIXInLine_MBAttention {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_MBAttention", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches MBError.
        /// </summary>
        internal static string SOLLETIXInLine_MBError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_MBError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches MBWarning, distinct from Warnings.
        /// </summary>
        internal static string SOLLETIXInLine_MBWarning {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_MBWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up MergeCustomEvents.
        /// </summary>
        internal static string SOLLETIXInLine_MergeCustomEvents {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_MergeCustomEvents", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Message.
        /// </summary>
        internal static string SOLLETIXInLine_Message {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ModifyLogin.
        /// </summary>
        internal static string SOLLETIXInLine_ModifyLogin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ModifyLogin", resourceCulture);
            }
        }
        
        /// <summary>
        /// MoveDown and MoveUp are separate lookups.
        /// </summary>
        internal static string SOLLETIXInLine_MoveDown {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches MoveUp.
        /// </summary>
        internal static string SOLLETIXInLine_MoveUp {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up NameUsed. SectionNameUsed and TabNameUsed are different keys.
        /// </summary>
        internal static string SOLLETIXInLine_NameUsed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_NameUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Network, which is distinct from NetworkAdapter.
        /// </summary>
        internal static string SOLLETIXInLine_Network {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Network", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches NetworkAdapter.
        /// </summary>
        internal static string SOLLETIXInLine_NetworkAdapter {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_NetworkAdapter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches NewPassword, separate from TypeNewPassword.
        /// </summary>
        internal static string SOLLETIXInLine_NewPassword {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_NewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Next.
        /// </summary>
        internal static string SOLLETIXInLine_Next {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Next", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches NumberOfColumns.
        /// </summary>
        internal static string SOLLETIXInLine_NumberOfColumns {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_NumberOfColumns", resourceCulture);
            }
        }
        
        /// <summary>
        /// Off_ColorCode keeps its underscore, and On_ColorCode further down is a separate key.
        /// </summary>
        internal static string SOLLETIXInLine_Off_ColorCode {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Off_ColorCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Ok with that exact casing.
        /// </summary>
        internal static string SOLLETIXInLine_Ok {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches OldPassword.
        /// </summary>
        internal static string SOLLETIXInLine_OldPassword {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_OldPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches On_ColorCode.
        /// </summary>
        internal static string SOLLETIXInLine_On_ColorCode {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_On_ColorCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up OpenAnotherFile.
        /// </summary>
        internal static string SOLLETIXInLine_OpenAnotherFile {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_OpenAnotherFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up OpenImageFile.
        /// </summary>
        internal static string SOLLETIXInLine_OpenImageFile {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_OpenImageFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches OtherLanguage.
        /// </summary>
        internal static string SOLLETIXInLine_OtherLanguage {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_OtherLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches OverrideDatabase.
        /// </summary>
        internal static string SOLLETIXInLine_OverrideDatabase {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_OverrideDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up PageSize.
        /// </summary>
        internal static string SOLLETIXInLine_PageSize {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PageSize", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Parent.
        /// </summary>
        internal static string SOLLETIXInLine_Parent {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Parent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Password starts a run of password keys that resolve one by one.
        /// </summary>
        internal static string SOLLETIXInLine_Password {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Password", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the PasswordChange pair.
        /// </summary>
        internal static string SOLLETIXInLine_PasswordChangeFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PasswordChangeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the PasswordChange pair.
        /// </summary>
        internal static string SOLLETIXInLine_PasswordChangeSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PasswordChangeSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches PasswordLength. Nothing here checks any length; the getter only returns text.
        /// </summary>
        internal static string SOLLETIXInLine_PasswordLength {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PasswordLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches PasswordMismatch.
        /// </summary>
        internal static string SOLLETIXInLine_PasswordMismatch {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PasswordMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up PickXmlFile.
        /// </summary>
        internal static string SOLLETIXInLine_PickXmlFile {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PickXmlFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up PLC in uppercase.
        /// </summary>
        internal static string SOLLETIXInLine_PLC {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PLC", resourceCulture);
            }
        }
        
        /// <summary>
        /// Port and PortNum are distinct keys.
        /// </summary>
        internal static string SOLLETIXInLine_Port {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Port", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches PortNum.
        /// </summary>
        internal static string SOLLETIXInLine_PortNum {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_PortNum", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Prefix.
        /// </summary>
        internal static string SOLLETIXInLine_Prefix {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Prefix", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Previous.
        /// </summary>
        internal static string SOLLETIXInLine_Previous {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Previous", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ReCreateDatabase with its capital C.
        /// </summary>
        internal static string SOLLETIXInLine_ReCreateDatabase {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ReCreateDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveCusEvent keys use the short Cus form, which must be matched exactly.
        /// </summary>
        internal static string SOLLETIXInLine_RemoveCusEventSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RemoveCusEventSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RemoveCusEventSupport.
        /// </summary>
        internal static string SOLLETIXInLine_RemoveCusEventSupport {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RemoveCusEventSupport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RemoveCusEventWarning.
        /// </summary>
        internal static string SOLLETIXInLine_RemoveCusEventWarning {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RemoveCusEventWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up RemoveFile.
        /// </summary>
        internal static string SOLLETIXInLine_RemoveFile {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RemoveFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up RemoveUser.
        /// </summary>
        internal static string SOLLETIXInLine_RemoveUser {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RemoveUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reset and ResetPassword are separate keys.
        /// </summary>
        internal static string SOLLETIXInLine_Reset {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches ResetPassword.
        /// </summary>
        internal static string SOLLETIXInLine_ResetPassword {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ResetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Restore. The Restore-prefixed keys after it resolve independently.
        /// </summary>
        internal static string SOLLETIXInLine_Restore {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Restore", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RestoreConfig.
        /// </summary>
        internal static string SOLLETIXInLine_RestoreConfig {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RestoreConfig", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RestoreDB.
        /// </summary>
        internal static string SOLLETIXInLine_RestoreDB {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RestoreDB", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RestoreDBName.
        /// </summary>
        internal static string SOLLETIXInLine_RestoreDBName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RestoreDBName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RestoreMsg.
        /// </summary>
        internal static string SOLLETIXInLine_RestoreMsg {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RestoreMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches RetrieveCustomEventsFailed.
        /// </summary>
        internal static string SOLLETIXInLine_RetrieveCustomEventsFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_RetrieveCustomEventsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Save. The many Save-prefixed keys that follow are each distinct.
        /// </summary>
        internal static string SOLLETIXInLine_Save {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Save", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SaveAppSettings.
        /// </summary>
        internal static string SOLLETIXInLine_SaveAppSettings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveAppSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SaveChanges.
        /// </summary>
        internal static string SOLLETIXInLine_SaveChanges {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the SaveConfig pair.
        /// </summary>
        internal static string SOLLETIXInLine_SaveConfigFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveConfigFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the SaveConfig pair.
        /// </summary>
        internal static string SOLLETIXInLine_SaveConfigSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveConfigSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SaveConfiguration, which is distinct from both SaveConfig keys.
        /// </summary>
        internal static string SOLLETIXInLine_SaveConfiguration {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the SaveCustomEvents pair.
        /// </summary>
        internal static string SOLLETIXInLine_SaveCustomEventsFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveCustomEventsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the SaveCustomEvents pair.
        /// </summary>
        internal static string SOLLETIXInLine_SaveCustomEventsSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveCustomEventsSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SaveSettings.
        /// </summary>
        internal static string SOLLETIXInLine_SaveSettings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the SaveSmtpSetting pair, using the singular Setting.
        /// </summary>
        internal static string SOLLETIXInLine_SaveSmtpSettingFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveSmtpSettingFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the SaveSmtpSetting pair.
        /// </summary>
        internal static string SOLLETIXInLine_SaveSmtpSettingSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SaveSmtpSettingSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Search.
        /// </summary>
        internal static string SOLLETIXInLine_Search {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Search", resourceCulture);
            }
        }
        
        /// <summary>
        /// Section_Name keeps its underscore.
        /// </summary>
        internal static string SOLLETIXInLine_Section_Name {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Section_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SectionLayoutOptions.
        /// </summary>
        internal static string SOLLETIXInLine_SectionLayoutOptions {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SectionLayoutOptions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SectionNameUsed.
        /// </summary>
        internal static string SOLLETIXInLine_SectionNameUsed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SectionNameUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SectionNote.
        /// </summary>
        internal static string SOLLETIXInLine_SectionNote {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SectionNote", resourceCulture);
            }
        }
        
        internal static string SOLLETIXInLIne_Sections {
            get {
                return ResourceManager.GetString("SOLLETIXInLIne_Sections", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up SelectDatabase.
        /// </summary>
        internal static string SOLLETIXInLine_SelectDatabase {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SelectDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up SelectOne.
        /// </summary>
        internal static string SOLLETIXInLine_SelectOne {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SelectOne", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SelectRoles.
        /// </summary>
        internal static string SOLLETIXInLine_SelectRoles {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SelectRoles", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SelectServer.
        /// </summary>
        internal static string SOLLETIXInLine_SelectServer {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SelectServer", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SendersEmail.
        /// </summary>
        internal static string SOLLETIXInLine_SendersEmail {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SendersEmail", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is ServerIPAddess exactly as written here. A resource entry spelled any other
        /// way is not found, and this returns null.
        /// </summary>
        internal static string SOLLETIXInLine_ServerIPAddess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ServerIPAddess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up ServerOption.
        /// </summary>
        internal static string SOLLETIXInLine_ServerOption {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_ServerOption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SmtpHost.
        /// </summary>
        internal static string SOLLETIXInLine_SmtpHost {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SmtpHost", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SmtpSettings, which is distinct from the SaveSmtpSetting keys.
        /// </summary>
        internal static string SOLLETIXInLine_SmtpSettings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SmtpSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up SourceItem.
        /// </summary>
        internal static string SOLLETIXInLine_SourceItem {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SourceItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up SourcePath.
        /// </summary>
        internal static string SOLLETIXInLine_SourcePath {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SourcePath", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first of six Specify-prefixed keys, each fetched separately.
        /// </summary>
        internal static string SOLLETIXInLine_SpecifyAuthorForCustomEvents {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SpecifyAuthorForCustomEvents", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SpecifyBackupPath.
        /// </summary>
        internal static string SOLLETIXInLine_SpecifyBackupPath {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SpecifyBackupPath", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SpecifyDatabase.
        /// </summary>
        internal static string SOLLETIXInLine_SpecifyDatabase {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SpecifyDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SpecifyIPAddress.
        /// </summary>
        internal static string SOLLETIXInLine_SpecifyIPAddress {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SpecifyIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SpecifyLogin.
        /// </summary>
        internal static string SOLLETIXInLine_SpecifyLogin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SpecifyLogin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SpecifyUserIDPassword.
        /// </summary>
        internal static string SOLLETIXInLine_SpecifyUserIDPassword {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SpecifyUserIDPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// SQL-prefixed keys from here to SQLServerLogin resolve independently. This one returns
        /// whatever text is stored under SQLCreateDBText.
        /// </summary>
        internal static string SOLLETIXInLine_SQLCreateDBText {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLCreateDBText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLDataText.
        /// </summary>
        internal static string SOLLETIXInLine_SQLDataText {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLDataText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLInstance.
        /// </summary>
        internal static string SOLLETIXInLine_SQLInstance {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLInstance", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLLogicText.
        /// </summary>
        internal static string SOLLETIXInLine_SQLLogicText {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLLogicText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLMembershipText.
        /// </summary>
        internal static string SOLLETIXInLine_SQLMembershipText {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLMembershipText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLProcess.
        /// </summary>
        internal static string SOLLETIXInLine_SQLProcess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLProcess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLSchemaText.
        /// </summary>
        internal static string SOLLETIXInLine_SQLSchemaText {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLSchemaText", resourceCulture);
            }
        }
        
        /// <summary>
        /// SQLScripts and SQLScriptsMissing are separate keys.
        /// </summary>
        internal static string SOLLETIXInLine_SQLScripts {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLScripts", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLScriptsMissing.
        /// </summary>
        internal static string SOLLETIXInLine_SQLScriptsMissing {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLScriptsMissing", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SQLServerLogin.
        /// </summary>
        internal static string SOLLETIXInLine_SQLServerLogin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SQLServerLogin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches StartingPort.
        /// </summary>
        internal static string SOLLETIXInLine_StartingPort {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_StartingPort", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up StyleName.
        /// </summary>
        internal static string SOLLETIXInLine_StyleName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_StyleName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SysCfg and SYSCfg spellings in the keys that follow differ in case, so each key must
        /// keep its own capitalization.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgBrowseDBDialog {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgBrowseDBDialog", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgBrowseSQLMsg.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgBrowseSQLMsg {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgBrowseSQLMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgCreateDBLoadError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgCreateDBLoadError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgCreateDBLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgDataLoadError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgDataLoadError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgDataLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgDataProcError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgDataProcError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgDataProcError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgDBCreateError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgDBCreateError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgDBCreateError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgDBOpenError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgDBOpenError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgDBOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgDBServerTitle with mixed-case SysCfg.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgDBServerTitle {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgDBServerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgDBUpdateSuccess.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgDBUpdateSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgDBUpdateSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgLicSaveErr.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgLicSaveErr {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgLicSaveErr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgLicSaveMsg.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgLicSaveMsg {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgLicSaveMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgLogicLoadError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgLogicLoadError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgLogicLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgLogicProcError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgLogicProcError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgLogicProcError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgMemberLoadError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgMemberLoadError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgMemberLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgMemberProcError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgMemberProcError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgMemberProcError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgSchemaLoadError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgSchemaLoadError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgSchemaLoadError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgSchemaProcError.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgSchemaProcError {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgSchemaProcError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgSQLIntegratedSecurity.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgSQLIntegratedSecurity {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgSQLIntegratedSecurity", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgSQLPWDTitle.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgSQLPWDTitle {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgSQLPWDTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgSQLSvrRequired.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgSQLSvrRequired {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgSQLSvrRequired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SYSCfgSQLUIDRequired.
        /// </summary>
        internal static string SOLLETIXInLine_SYSCfgSQLUIDRequired {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SYSCfgSQLUIDRequired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SysCfgSQLUIDTitle, which differs from SYSCfgSQLUIDRequired in both casing and
        /// suffix.
        /// </summary>
        internal static string SOLLETIXInLine_SysCfgSQLUIDTitle {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SysCfgSQLUIDTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up SystemConfig.
        /// </summary>
        internal static string SOLLETIXInLine_SystemConfig {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SystemConfig", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches SystemIntegrator.
        /// </summary>
        internal static string SOLLETIXInLine_SystemIntegrator {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_SystemIntegrator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tab_Name keeps its underscore, and TabNameUsed next is separate.
        /// </summary>
        internal static string SOLLETIXInLine_Tab_Name {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Tab_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches TabNameUsed.
        /// </summary>
        internal static string SOLLETIXInLine_TabNameUsed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_TabNameUsed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches TextboxSettings with its lowercase b.
        /// </summary>
        internal static string SOLLETIXInLine_TextboxSettings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_TextboxSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up TopMargin.
        /// </summary>
        internal static string SOLLETIXInLine_TopMargin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_TopMargin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches TypeNewPassword.
        /// </summary>
        internal static string SOLLETIXInLine_TypeNewPassword {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_TypeNewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UnableToCloseSysCfg.
        /// </summary>
        internal static string SOLLETIXInLine_UnableToCloseSysCfg {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UnableToCloseSysCfg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UnsavedChanges.
        /// </summary>
        internal static string SOLLETIXInLine_UnsavedChanges {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UnsavedChanges", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Update. The Update-prefixed keys after it each resolve on their own.
        /// </summary>
        internal static string SOLLETIXInLine_Update {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Update", resourceCulture);
            }
        }
        
        /// <summary>
        /// UpdateDatabase and UpdateDB are separate keys.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateDatabase {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UpdateDB.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateDB {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateDB", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UpdateLogin, distinct from UpdateSQLLogin.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateLogin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateLogin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UpdateSchema.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateSchema {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateSchema", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the UpdateSchema pair.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateSchemaFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateSchemaFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the UpdateSchema pair.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateSchemaSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateSchemaSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UpdateSmtpSettingsWarning, which uses the plural Settings.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateSmtpSettingsWarning {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateSmtpSettingsWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UpdateSQLLogin.
        /// </summary>
        internal static string SOLLETIXInLine_UpdateSQLLogin {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UpdateSQLLogin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up User. The User-prefixed keys after it are distinct.
        /// </summary>
        internal static string SOLLETIXInLine_User {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_User", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UserAccount.
        /// </summary>
        internal static string SOLLETIXInLine_UserAccount {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UserAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Failed key of the UserCreation pair.
        /// </summary>
        internal static string SOLLETIXInLine_UserCreationFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UserCreationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Success key of the UserCreation pair.
        /// </summary>
        internal static string SOLLETIXInLine_UserCreationSuccess {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UserCreationSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UserManagement.
        /// </summary>
        internal static string SOLLETIXInLine_UserManagement {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UserManagement", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UserName.
        /// </summary>
        internal static string SOLLETIXInLine_UserName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches UserSummary.
        /// </summary>
        internal static string SOLLETIXInLine_UserSummary {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_UserSummary", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Version, which returns only the stored text for the active culture.
        /// </summary>
        internal static string SOLLETIXInLine_Version {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Version", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Vertical.
        /// </summary>
        internal static string SOLLETIXInLine_Vertical {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Vertical", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Visible.
        /// </summary>
        internal static string SOLLETIXInLine_Visible {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Visible", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches Warnings.
        /// </summary>
        internal static string SOLLETIXInLine_Warnings {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Warnings", resourceCulture);
            }
        }
        
        /// <summary>
        /// The WCF-prefixed keys that follow resolve independently.
        /// </summary>
        internal static string SOLLETIXInLine_WCFConfiguration {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_WCFConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WCFService.
        /// </summary>
        internal static string SOLLETIXInLine_WCFService {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_WCFService", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WCFServiceName.
        /// </summary>
        internal static string SOLLETIXInLine_WCFServiceName {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_WCFServiceName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fetches WCFServiceSummary.
        /// </summary>
        internal static string SOLLETIXInLine_WCFServiceSummary {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_WCFServiceSummary", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up WebConfig.
        /// </summary>
        internal static string SOLLETIXInLine_WebConfig {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_WebConfig", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up Width.
        /// </summary>
        internal static string SOLLETIXInLine_Width {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_Width", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last key in the class. Adding a new string means adding both a resource entry and a
        /// property in this pattern, with the key literal equal to the property name.
        /// </summary>
        internal static string SOLLETIXInLine_XmlMergeFailed {
            get {
                return ResourceManager.GetString("SOLLETIXInLine_XmlMergeFailed", resourceCulture);
            }
        }
    }
}
