/*
 * Gathers, as compile-time strings, the file names the add-in joins to its user folder, the
 * element and attribute names of its configuration, preference, client data and LSA documents,
 * XPaths relative to the preferences element, escaped and plain angle brackets, and the display
 * labels of background features. XML names match case-sensitively, so each value must equal the
 * document's text exactly.
 */
namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// Names of the files, nodes and attributes of the configuration, preference and client data
    /// documents, and the labels of the background features.
    /// </summary>
    public static class Constants
    {
        #region Files (relative to the user folder)
        public const string CommonClientDataPath = "ClientData.xml";
        public const string UserPreferencePath = "UserPreferences.xml";
        public const string LsaConfigPath = "LsaConfig.xml";
        #endregion

        #region Client data and preference file nodes
        public const string CurrentUserIdKey = "currentuserid";
        public const string EntitlementNode = "entitlement";
        public const string GUIDNode = "guid";
        public const string PreferencesNode = "preferences";
        /// <summary>
        /// CitationFormat and ClientIdManager both read this attribute and return an empty string
        /// when it is missing.
        /// </summary>
        public const string Value = "value";
        public const string None = "None";
        #endregion

        #region Configuration and preference nodes
        public const string ConfigurationNode = "configuration";
        public const string JurisdictionNode = "jurisdiction";
        public const string MultiJurisdictionsNode = "jurisdictions";
        public const string ContentTypeNode = "contenttype";
        public const string ContextAttribute = "id";
        public const string TitleAttribute = "title";
        /// <summary>
        /// This and the next constant hold the same text, so either one finds the same element.
        /// </summary>
        public const string BackgroundFeaturesPara = "backgroundfeatures";
        public const string BackGroundFeaturesNode = "backgroundfeatures";
        public const string AnalyzeDocFeaturesNode = "analyzedocfeatures";
        public const string CheckBox = "checkbox";
        public const string CitationFormatNode = "citationformat";
        public const string ForGetCitedDocsPara = "getciteddocs";
        public const string ForLinkToCitesPara = "linktocites";
        public const string ForNotifications = "notifications";
        public const string EventsAndPinsNode = "eventsandpins";
        public const string TrackEventNode = "trackevent";
        public const string ExcludeCitationsInDocHeadingElement = "excludecitationsindocheading";
        #endregion

        #region XPaths relative to the preferences element
        /// <summary>
        /// These paths apply from the preferences element; the first reaches the defaultformat
        /// element whose value attribute CitationFormat reads.
        /// </summary>
        public const string XpathCitationDefaultFormat = "citationformat/defaultformat";
        public const string XpathCitationCaseName = "citationformat/caseName";
        public const string XpathCitationUseIdInShortFormatCitation = "citationformat/useIdInShortFormatCitation";
        #endregion

        #region LSA configuration nodes
        public const string LsaFappUrl = "lsafappurl";
        public const string CustomerId = "customerid";
        public const string CategoryName = "categoryname";
        public const string ResultsName = "resultsname";
        #endregion

        #region Sign-in tokens
        public const string SessionId = "SessionId";
        /// <summary>
        /// Each escaped form comes just before its plain form; replacing each pair turns
        /// &amp;lt;SessionId&amp;gt; into &lt;SessionId&gt;.
        /// </summary>
        public const string LessThanSymbol = "&lt;";
        public const string LessThanSymbolNormal = "<";
        public const string GreaterThanSymbol = "&gt;";
        public const string GreaterThanSymbolNormal = ">";
        #endregion

        #region Background feature labels
        /// <summary>
        /// Near-variants such as Organizations and Organisations are separate strings, and an
        /// exact-text match finds only one of them.
        /// </summary>
        public const string legalTermOfArt = "Legal Terms of Art";
        public const string legalTerms = "Legal Terms";
        public const string legalTerm = "Legal Term";
        public const string precedents = "Precedents";
        public const string definedTerms = "Defined Terms";
        public const string clausesTitle = "Clauses";
        public const string organizations = "Organizations";
        public const string organisations = "Organisations";
        public const string companies = "Companies";
        public const string judges = "Judges";
        public const string attorneys = "Attorneys";
        public const string counsel = "Counsel";
        public const string lawFirms = "Law Firms";
        public const string legislationTitle = "Legislation Titles";
        public const string caseCitationsAndName = "Case Citations and Names";
        public const string caseReferencesNamesAndCitations = "Case References, Names and Citations";
        public const string shepardsSignalIndicatorAndCitations = "Signal Indicators and Citations";
        public const string casesStatutesAndRegulations = "Cases, Statutes and Regulations";
        public const string caCaseCitations = "Case Citations";
        public const string forms = "Forms";
        #endregion
    }
}
