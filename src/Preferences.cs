using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using LN.LMO.Shared.Contracts.Data;
using Telbeno.Lmo.Common;
using Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// class library configuration documnet
    /// </summary>
    public class Preferences : IDisposable, IPreferences
    {
        #region Delegates 
        /// <summary>
        /// Delegate EntitlementUpdated
        /// </summary>
        /// <param name="entitlement">The entitlement.</param>
        public delegate void EntitlementUpdated(UserEntitlement entitlement);

        /// <summary>
        /// UserPrefernceXml UpdateDelegate
        /// </summary>
        /// <param name="prefResponse">Preference Response Object</param>
        public delegate void PreferenceXmlUpdated(UserPreferenceDataResponse prefResponse);

        /// <summary>
        /// UserPreferenceXml UpdateDelegate to DB
        /// </summary>
        /// <param name="prefResponse">Preference Response Object</param>
        public delegate void PreferenceXmlUpdatedtoDB(UserPreferenceDataResponse prefResponse);

        #endregion
        #region Fields
        private static Preferences _current;
        private XDocument _userPreferencesDocument;
        private bool m_disposed;
        private XDocument _clientDataFile = null;
        private XDocument _lsaConfigFile = null;
        private bool _getSuppressRemoveMetadataReminder;
        private LSAState _localLsaState;
        private string _lnSessionId;

        /// <summary>
        /// Holds the entitlement of the current user.
        /// </summary>
        private UserEntitlement _telbenoUserEntitlement;

        /// <summary>
        /// Flags for displaying background features.
        /// </summary>
        private bool _legalTermsvisible;
        private bool _precedentvisible;
        private bool _definedTermsvisible;
        private bool _clausesvisible;
        private bool _legislationtitlesVisible;
        private bool _caseCitationsVisible;
        private bool _companiesvisible;
        private bool _organizationvisible;
        private bool _judgesvisible;
        private bool _attorneyVisible;
        private bool _lawFirmVisible;
        private bool _formsVisible;
        #endregion Fields

        #region EVENTS
        /// <summary>
        /// Handler for OnEntitlementUpdated
        /// </summary>
        public event EntitlementUpdated OnEntitlementUpdated;
        #region Configuration and preferences VCM updated event   
        /// <summary>
        /// OnPreferenceUpdated
        /// </summary>
        public event PreferenceXmlUpdated OnPreferenceUpdated;
        /// <summary>
        /// OnPreferenceUpdatedSavetoDB
        /// </summary>
        public event PreferenceXmlUpdatedtoDB OnPreferenceUpdatedSavetoDB;
        #endregion
        /// <summary>
        /// Raised when the user id changes.
        /// </summary>
        public event EventHandler<EventArgs> OnUserIDChanged;
        #endregion EVENTS

        #region Singleton

        /// <summary>
        /// Singleton accessor property.
        /// </summary>
        public static Preferences Current
        {
            get
            {
                // The instance is created lazily with no lock, so first access from two threads
                // can build two instances. An instance that could not read the client data is
                // built again on the next access.
                if (_current == null || _current._clientDataFile == null)
                {
                    _current = new Preferences();
                }
                return _current;
            }
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the configuration document.
        /// </summary>
        /// <value>The configuration document.</value>
        public XDocument ConfigDocument { get; set; }

        /// <summary>
        /// Gets or sets the user preferences element.
        /// </summary>
        /// <value>The user preferences element.</value>
        public XElement UserPreferencesElement { get; set; }

        /// <summary>
        /// Gets or sets the default preferences element.
        /// </summary>
        /// <value>The default preferences element.</value>
        public XElement DefaultPreferencesElement { get; set; }

        /// <summary>
        /// Gets or sets the LNA 2 token in browser.
        /// </summary>
        /// <value>The LNA 2 token.</value>
        public string LNA2TokenInBrowser { get; set; }

        /// <summary>
        /// Gets or sets the TableOfAuthorities element.
        /// </summary>
        /// <value>The Table of Authorities element.</value>
        public XElement TableOfAuthoritiesElement
        {
            get
            {
                return UserPreferencesElement.Element("tableofauthorities");
            }
            set
            {
                if (value != null)
                {
                    // The new element is appended at the end, so section order changes after each
                    // replacement.
                    UserPreferencesElement.Element("tableofauthorities")?.Remove();
                    UserPreferencesElement.Add(value);

                }

            }
        }

        /// <summary>
        /// This property stores the config or defaultpreferences table of contents XML.
        /// </summary>
        public string TableOfAuthoritiesUIXml
        {
            get
            {
                string result = string.Empty;

                XElement toaElement = ConfigDocument.Root.Element("tableofauthorities");

                if (toaElement != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    using (XmlReader reader = toaElement.CreateReader())
                    {
                        xmlDoc.Load(reader);
                    }

                    result = xmlDoc.InnerXml;
                }

                return result;

            }
          
        }

        /// <summary>
        /// This property stores the user preferences table of contents XML.
        /// </summary>
        public string TableOfAuthoritiesPreferenceXml
        {
            get
            {
                string result = string.Empty;

                XElement toaElement = UserPreferencesElement.Element("tableofauthorities");

                if (toaElement != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    using (XmlReader reader = toaElement.CreateReader())
                    {
                        xmlDoc.Load(reader);
                    }

                    result = xmlDoc.InnerXml;
                }

                return result;
            }

        }

        /// <summary>
        /// Gets or sets the default jurisdiction.
        /// </summary>
        /// <value>The default jurisdiction.</value>
        public Jurisdiction DefaultJurisdiction { get; set; }

        /// <summary>
        /// Gets or sets the default jurisdiction list.
        /// </summary>
        public MultipleJurisdiction DefaultJurisdictionList { get; set; }

        /// <summary>
        /// Gets or sets default content type.
        /// </summary>
        /// <value>The default content type.</value>
        public ContentType DefaultContentType { get; set; }

        /// <summary>
        /// Background features
        /// </summary>
        public IEnumerable<XElement> BackgroundFeatures { get; set; }

        /// <summary>
        /// Gets the practice advice modules.
        /// </summary>
        /// <value>
        /// The practice advice modules.
        /// </value>
        public string PracticeAdviceModules
        {
            get
            {
                var practiceAdviceModules = string.Empty;

                // Missing preferences, a missing section or a section with no checkboxes all give
                // an empty string.
                if (UserPreferencesElement != null
                    && UserPreferencesElement.Element("practiceadvicemodules") != null
                    && UserPreferencesElement.Element("practiceadvicemodules").Elements("checkbox").Any())
                {
                    var elementsWithoutValue = UserPreferencesElement.Element("practiceadvicemodules");
                    // Working on a sorted copy keeps the removals below from changing the stored
                    // preferences, and orders the output by checkbox text.
                    var elements = Sort(elementsWithoutValue);
                    // Checkboxes with no content are dropped so only labelled modules are listed.
                    var list = elements.Elements("checkbox").Where(x => x.FirstNode == null).ToList();

                    if (list.Count > 0)
                    {
                        // Removal goes from the end of the list back to the start.
                        for (int i = list.Count; i > 0; i--)
                        {
                            list[i - 1].Remove();
                        }
                    }

                    // The value attributes are joined with semicolons, for example "a" and "b"
                    // give "a;b".
                    practiceAdviceModules = string.Join(";", elements.Elements("checkbox").Attributes("value").Select(attribute => attribute.Value).ToArray());

                }

                return practiceAdviceModules;
            }
        }

        /// <summary>
        /// Gets the Pre search filter modules.
        /// </summary>
        /// <value>
        /// The pre search filter modules.
        /// </value>
        public string PreSearchFiltersModules
        {
            get
            {
                var preSearchFilter = string.Empty;

                if (UserPreferencesElement != null
                    && UserPreferencesElement.Element("presearchFiltersModules") != null
                    && UserPreferencesElement.Element("presearchFiltersModules").Elements("checkbox").Any())
                {
                    var elementsWithoutValue = UserPreferencesElement.Element("presearchFiltersModules");
                    var elements = Sort(elementsWithoutValue);
                    var list = elements.Elements("checkbox").Where(x => x.FirstNode == null).ToList();

                    if (list.Count > 0)
                    {
                        for (int i = list.Count; i > 0; i--)
                        {
                            list[i - 1].Remove();
                        }
                    }

                    preSearchFilter = string.Join(";", elements.Elements("checkbox").Attributes("value").Select(attribute => attribute.Value).ToArray());

                }

                return preSearchFilter;
            }
        }


        /// <summary>
        /// Gets the Pre search filter modules.
        /// </summary>
        /// <value>
        /// The pre search filter modules.
        /// </value>
        public string PreSearchFiltersModulesValue
        {
            get
            {
                var preSearchFilter = string.Empty;

                if (UserPreferencesElement != null
                    && UserPreferencesElement.Element("presearchFiltersModules") != null
                    && UserPreferencesElement.Element("presearchFiltersModules").Elements("checkbox").Any())
                {
                    var elementsWithoutValue = UserPreferencesElement.Element("presearchFiltersModules");
                    var elements = Sort(elementsWithoutValue);
                    var list = elements.Elements("checkbox").Where(x => x.FirstNode == null).ToList();

                    if (list.Count > 0)
                    {
                        for (int i = list.Count; i > 0; i--)
                        {
                            list[i - 1].Remove();
                        }
                    }

                    // Unlike the property above, this joins each checkbox's text rather than its
                    // value attribute.
                    preSearchFilter = string.Join(";", elements.Elements("checkbox").Attributes("value").Select(attribute => attribute.Parent.Value).ToArray());

                }

                return preSearchFilter;
            }
        }


        /// <summary>
        /// Gets the LPA form modules.
        /// </summary>
        /// <value>
        /// The LPA form modules.
        /// </value>
        public string LpaFormsModules
        {
            get
            {
                var lpaFormsModules = string.Empty;

                if (UserPreferencesElement != null
                    && UserPreferencesElement.Element("lpaformsmodules") != null
                    && UserPreferencesElement.Element("lpaformsmodules").Elements("checkbox").Any())

                {
                    var elementsWithoutValue = UserPreferencesElement.Element("lpaformsmodules");

                    var elements = Sort(elementsWithoutValue);

                    var list = elements.Elements("checkbox").Where(x => x.FirstNode == null).ToList();

                    if (list.Count > 0)
                    {
                        for (int i = list.Count; i > 0; i--)
                        {
                            list[i - 1].Remove();
                        }
                    }

                    lpaFormsModules = string.Join(";", elements.Elements("checkbox").Attributes("value").Select(attribute => attribute.Value).ToArray());
                }

                return lpaFormsModules;
            }
        }

        /// <summary>
        /// Entity Background Features
        /// </summary>
        public IEnumerable<XElement> EntityBackgroundFeatures
        {
            get
            {
                // Every background checkbox needs a value attribute, or this filter throws when it
                // is enumerated.
                return BackgroundFeatures.Where(elem => elem.Attribute("value").Value != "citation");
            }
        }

        /// <summary>
        /// Gets or sets the clientid return value.
        /// </summary>
        /// <value>The clientid return value.</value>
        public bool ClientIdReturnValue { get; set; }

        /// <summary>
        /// Gets or sets IsClientIdReturnValueSet.
        /// </summary>
        /// <value>IsClientIdReturnValueSet.</value>
        public bool IsClientIdReturnValueSet { get; set; }

        /// <summary>
        /// Gets or sets HasSignedOutHappened.
        /// </summary>
        /// <value>HasSignedOutHappened.</value>
        public bool HasSignedOutHappened { get; set; }

        /// <summary>
        /// Gets or sets the client ID disposition value.
        /// </summary>
        /// <value>The client ID disposition value.</value>
        public bool DisplayClientID { get; set; }

        /// <summary>
        /// Gets a value indicating whether citation format should be included CCF with shepsignal.
        /// </summary>
        /// <value><c>true</c> if CCF with shepsignal; otherwise, <c>false</c>.</value>
        public bool IsCcfShepSignal
        {
            get
            {
                return GetCitationFormatProperty("CCFWithShepSignal");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [separate parenthetical cite in gcd].
        /// </summary>
        /// <value><c>true</c> if [separate parenthetical cite in gcd]; otherwise, <c>false</c>.</value>
        public bool SeparateParentheticalCiteinGCD
        {
            get
            {
                return GetPreferencePropertyFlg("separateparentheticalciteinGCD", GetCitedDocsElement, Constants.ForGetCitedDocsPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [separate parenthetical cite in analysis].
        /// </summary>
        /// <value><c>true</c> if [separate parenthetical cite in analysis]; otherwise, <c>false</c>.</value>
        public bool SeparateParentheticalCiteinAnalysis
        {
            get
            {
                if (UserPreferencesElement == null) return false;
                return GetPreferencePropertyFlg("separateparentheticalciteinAnalysis", UserPreferencesElement.Element("backgroundfeatures")
                                             , "backgroundfeatures");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [table of contents].
        /// </summary>
        /// <value><c>true</c> if [table of contents]; otherwise, <c>false</c>.</value>
        public bool TableOfContents
        {
            get
            {
                return GetPreferencePropertyFlg("tableofcontents", UserPreferencesElement, null);
            }
        }

        /// <summary>
        /// Gets a value indicating whether accept quote with ellipsis is enabled or not.
        /// </summary>
        ///  <value><c>true</c> if [accept quote with ellipsis]; otherwise, <c>false</c>.</value>
        public bool AcceptQuoteWithEllipsis
        {
            get
            {
                return GetPreferencePropertyFlg("checkquotes", UserPreferencesElement, null);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [separate parenthetical cite in link to cite].
        /// </summary>
        /// <value><c>true</c> if [separate parenthetical cite in link to cite]; otherwise, <c>false</c>.</value>
        public bool SeparateParentheticalCiteinLinkToCite
        {
            get
            {
                return GetPreferencePropertyFlg("separateparentheticalciteinlinktocite", LinkToCitesElement, Constants.ForLinkToCitesPara);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show notification message box].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show show notification message box]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNotificationMessageBox
        {
            get
            {
                return GetPreferencePropertyFlg("showswitchingpanebox", ShowDialogBoxElement, Constants.ForNotifications);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show word rake summary message box]
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show show  message box]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowWordRakeMessageBox
        {
            get
            {
                return GetPreferencePropertyFlg("showWordRakeSummaryMessageBox", ShowDialogBoxElement, Constants.ForNotifications);
            }
        }


        /// <summary>
        /// Gets a value indicating whether [do not hyperlink citations without full doc].
        /// </summary>
        /// <value><c>true</c> if [do not hyperlink citations without full doc]; otherwise, <c>false</c>.</value>
        public bool DoNotHyperlinkCitationsWithoutFullDoc
        {
            get
            {
                return GetPreferencePropertyFlg("donotlinkcitewithoutfulldoc", LinkToCitesElement, Constants.ForLinkToCitesPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [create LTC hyperlinks in toa].
        /// </summary>
        /// <value><c>true</c> if [create LTC hyperlinks in toa]; otherwise, <c>false</c>.</value>
        public bool CreateLtcHyperlinksInToa
        {
            get
            {
                return TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen)
                 && GetPreferencePropertyFlg("createltchyperlinksintoa", LinkToCitesElement, Constants.ForLinkToCitesPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [to create links on case citations].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [to create links on case citations]; otherwise, <c>false</c>.
        /// </value>
        public bool CreateLinksonCaseCitations
        {
            get
            {
                return TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen)
                 && GetPreferencePropertyFlg("createlinksoncasecites", LinkToCitesElement, Constants.ForLinkToCitesPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [include sign parenthetical for gcd].
        /// </summary>
        /// <value><c>true</c> if [include sign parenthetical for gcd]; otherwise, <c>false</c>.</value>
        public bool IncludeSignalParentheicalInGCD
        {
            get
            {
                return GetPreferencePropertyFlg("includesignalparentheticalsinGCD", GetCitedDocsElement, Constants.ForGetCitedDocsPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [only share negative signals decision gcd].
        /// </summary>
        /// <value><c>true</c> if [only share negative signals decision gcd]; otherwise, <c>false</c>.</value>
        public bool OnlyShowNegativeSignalsGCD
        {
            get
            {
                return GetPreferencePropertyFlg("onlyshownegativesignalsGCD", GetCitedDocsElement, Constants.ForGetCitedDocsPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [do not show signals decision gcd].
        /// </summary>
        /// <value><c>true</c> if [do not show signals decision gcd]; otherwise, <c>false</c>.</value>
        public bool DoNotShowSignalsGCD
        {
            get
            {
                return GetPreferencePropertyFlg("donotshowsignalsGCD", GetCitedDocsElement, Constants.ForGetCitedDocsPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [include hyperlink decision gcd].
        /// </summary>
        /// <value><c>true</c> if [include hyperlink decision gcd]; otherwise, <c>false</c>.</value>
        public bool IncludeHyperlinkinGCD
        {
            get
            {
                return GetPreferencePropertyFlg("includeHyperlinkinGCD", GetCitedDocsElement, Constants.ForGetCitedDocsPara);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [include signal parenthetical inLTC].
        /// </summary>
        /// <value><c>true</c> if [include signal parenthetical inLTC]; otherwise, <c>false</c>.</value>
        public bool IncludeSignalParentheicalInLinkToCites
        {
            get
            {
                return GetPreferencePropertyFlg("includesignalparentheticalsinLTC", LinkToCitesElement, Constants.ForLinkToCitesPara);
            }
        }
        /// <summary>
        /// Gets the height of the sign in dialog.
        /// </summary>
        /// <value>The height of the sign in dialog.</value>
        public double SignInDialogHeight
        {
            get
            {
                return GetSignInDialogSize("height");
            }
        }

        /// <summary>
        /// Gets the width of the sign in dialog.
        /// </summary>
        /// <value>The width of the sign in dialog.</value>
        public double SignInDialogWidth
        {
            get
            {
                return GetSignInDialogSize("width");
            }
        }

        /// <summary>
        /// Gets the gadget zoom value.
        /// </summary>
        /// <value>The gadget zoom value.</value>
        public int GadgetZoomValue
        {
            get
            {
                return GetZoomValue("gadgetzoom");
            }
        }

        /// <summary>
        /// Gets the CCF zoom value.
        /// </summary>
        /// <value>The CCF zoom value.</value>
        public int CcfZoomValue
        {
            get
            {
                return GetZoomValue("ccfzoom");
            }
        }

        /// <summary>
        /// Gets the CQ zoom value.
        /// </summary>
        /// <value>The CQ zoom value.</value>
        public int CqZoomValue
        {
            get
            {
                return GetZoomValue("cqzoom");
            }
        }

        /// <summary>
        /// Gets the Toa zoom value.
        /// </summary>
        /// <value>The Toa zoom value.</value>
        public int ToaZoomValue
        {
            get
            {
                return GetZoomValue("toazoom");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show version alert].
        /// </summary>
        /// <value><c>true</c> if [show version alert]; otherwise, <c>false</c>.</value>
        public bool ShowVersionAlert
        {
            get
            {
                return GetVersionAlert();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [exclude cites in doc heading].
        /// </summary>
        /// <value><c>true</c> if [exclude cites in doc heading]; otherwise, <c>false</c>.</value>
        public bool ExcludeCitesinDocHeading { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [exclude citations in document heads] is enabled or not.
        /// </summary>
        /// <value><c>true</c> if [exclude citations in document heads] is enabled; otherwise, <c>false</c>.</value>
        public bool ExcludeCitationsInDocHeading
        {
            get
            {
                if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen)
                    || TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.Dalradex))
                {
                    if (UserPreferencesElement.Element("tableofauthorities") != null)
                    {
                        var toaElement = UserPreferencesElement.Element("tableofauthorities").Element(Constants.ExcludeCitationsInDocHeadingElement);

                        // The element's value is read as a boolean; text other than true or false
                        // throws.
                        return toaElement != null && Convert.ToBoolean(toaElement.Attribute("value").Value);
                    }
                }

                return false;
            }
            set
            {
                if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen)
                    || TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.Dalradex))
                {
                    if (UserPreferencesElement.Element("tableofauthorities") != null)
                    {
                        // The element must already exist in the TOA section, or a null reference
                        // is thrown.
                        UserPreferencesElement.Element("tableofauthorities").Element(Constants.ExcludeCitationsInDocHeadingElement).SetAttributeValue("value", value.ToString().ToLower());
                        UserPreferencesElement.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Gets GetSuppressRemoveMetadataReminder.
        /// </summary>
        /// <value>
        /// GetSuppressRemoveMetadataReminder.
        /// </value>
        public bool GetSuppressRemoveMetadataReminder
        {
            get
            {
                _getSuppressRemoveMetadataReminder = GetSuppressRemoveMetadataReminderValue();
                return _getSuppressRemoveMetadataReminder;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show samples form].
        /// </summary>
        /// <value><c>true</c> if [show samples form]; otherwise, <c>false</c>.</value>
        public bool ShowSamplesForm
        {
            get
            {
                var showSamplesForm = true;
                // Both sections must exist in the preferences, or a null reference is thrown; an
                // unparsable value gives false.
                bool.TryParse(UserPreferencesElement.Element("samplesandforms").Element("radio").Attribute("value").Value, out showSamplesForm);
                return showSamplesForm;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show clauses form].
        /// </summary>
        /// <value><c>true</c> if [show clauses form]; otherwise, <c>false</c>.</value>
        public bool ShowClausesForm
        {
            get
            {
                var showClausesForm = true;
                bool.TryParse(UserPreferencesElement.Element("clausesandcontracts").Element("radio").Attribute("value").Value, out showClausesForm);
                return showClausesForm;
            }
        }

        /// <summary>
        /// Gets the citation format element.
        /// </summary>
        /// <value>The citation format element.</value>
        public XElement CitationFormatElement
        {
            get
            {
                if (UserPreferencesElement != null)
                    return UserPreferencesElement.Element("citationformat");
                return null;
            }
        }

        /// <summary>
        /// Gets the element for Get cited documents.
        /// </summary>
        public XElement GetCitedDocsElement
        {
            get
            {
                if (UserPreferencesElement != null)
                    return UserPreferencesElement.Element(Constants.ForGetCitedDocsPara);
                return null;
            }
        }

        /// <summary>
        /// Gets the LinkToCites element.
        /// </summary>
        /// <value>The LinkToCites element.</value>
        public XElement LinkToCitesElement
        {
            get
            {
                if (UserPreferencesElement != null)
                    return UserPreferencesElement.Element(Constants.ForLinkToCitesPara);
                return null;
            }
        }

        /// <summary>
        /// Gets the Search element.
        /// </summary>
        /// <value>The Search element.</value>
        public XElement SearchElement
        {
            get
            {
                if (UserPreferencesElement != null)
                    return UserPreferencesElement.Element("search");
                return null;
            }
        }

        /// <summary>
        /// Gets the dialog box element.
        /// </summary>
        /// <value>The notifications dialog box element.</value>
        public XElement ShowDialogBoxElement
        {
            get
            {
                if (UserPreferencesElement != null)
                    return UserPreferencesElement.Element("notifications");
                return null;
            }
        }
        /// <summary>
        /// Gets LinkToCites .
        /// </summary>
        /// <value>The LinkToCites.</value>
        public LinkToCites DefaultLinkToCites
        {
            get
            {
                if (LinkToCitesElement != null)
                    return new LinkToCites(LinkToCitesElement);
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [exclude cite in quote flag].
        /// </summary>
        /// <value><c>true</c> if [exclude cite in quote flag]; otherwise, <c>false</c>.</value>
        public bool ExcludeCiteinQuoteFlag
        {
            get
            {
                return CitationFormatElement != null && GetCitationFormatProperty("excludeciteinquotes");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [do not suggest spacing in BB rerporter].
        /// </summary>
        /// <value><c>true</c> if [do not suggest spacing in BB rerporter]; otherwise, <c>false</c>.</value>
        public bool DoNotSuggestSpacinginBBReporter
        {
            get
            {
                return CitationFormatElement != null && GetCitationFormatProperty("ignorespacingsuggestioninreporter");
            }
        }

        /// <summary>
        /// Gets the default citation format element.
        /// </summary>
        /// <value>The default citation format element.</value>
        public XElement DefaultCitationFormatElement
        {
            get
            {
                if (CitationFormatElement != null)
                    return CitationFormatElement.XPathSelectElement("defaultformat");
                return null;
            }
        }

        /// <summary>
        /// Gets the citation format.
        /// </summary>
        /// <value>The citation format.</value>
        public CitationFormat DefaultCitationFormat
        {
            get
            {
                if (DefaultCitationFormatElement != null)
                    return new CitationFormat(DefaultCitationFormatElement);
                return null;
            }
        }

        /// <summary>
        /// Gets the default CitedDocs element.
        /// </summary>
        /// <value>The default CitedDocs element.</value>
        public XElement DefaultGetCitedElement
        {
            get
            {
                if (GetCitedDocsElement != null)
                    return GetCitedDocsElement.XPathSelectElement("defaultformat");
                return null;
            }
        }

        /// <summary>
        /// Gets the get Cited Docs.
        /// </summary>
        /// <value>The default CitedDocs element.</value>
        public GetCitedDocs DefaultGetCitedDocs
        {
            get
            {
                if (DefaultGetCitedElement != null)
                    return new GetCitedDocs(DefaultGetCitedElement);
                return null;
            }
        }

        /// <summary>
        /// Gets the Search tab.
        /// </summary>
        /// <value>The search tab.</value>
        public Search SearchTab
        {
            get
            {
                if (SearchElement != null)
                    return new Search(SearchElement);
                return null;
            }
        }

        /// <summary>
        /// Gets the use id in short form citation element.
        /// </summary>
        /// <value>The use id in short form citation element.</value>
        public XElement UseIdInShortFormCitation
        {
            get
            {
                if (CitationFormatElement != null)
                    return CitationFormatElement.Element("useIdInShortFormatCitation");
                return null;
            }
        }

        /// <summary>
        /// Gets the make partyname bold element.
        /// </summary>
        /// <value>The make partyname bold element.</value>
        public XElement MakePartyNameBold
        {
            get
            {
                if (CitationFormatElement != null)
                    return CitationFormatElement.Element("PartyNameInBold");
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether to enable ccf shep signal flag.
        /// </summary>
        /// <value><c>true</c> if [CCF shep signal flag]; otherwise, <c>false</c>.</value>
        public bool CCFShepSignalFlag
        {
            get
            {
                return CitationFormatElement != null && GetCitationFormatProperty("CCFWithShepSignal");
            }
        }
        /// <summary>
        /// Gets the CaseName element.
        /// </summary>
        /// <value></value>
        public XElement CaseName
        {
            get
            {
                if (CitationFormatElement != null)
                    return CitationFormatElement.Element("caseName");
                return null;
            }
        }

        /// <summary>
        /// Gets the local LSA state.
        /// </summary>
        public LSAState LocalLsaState
        {
            get
            {
                // A stored number outside the enum falls back to disabled.
                if (!Enum.IsDefined(typeof(LSAState), this._localLsaState)) this._localLsaState = LSAState.LSAIsDisabled;
                return this._localLsaState;
            }
            set { _localLsaState = value; }
        }

        /// <summary>
        /// Gets the LNA session id.
        /// </summary>
        /// <value>The LNA session id.</value>
        public string LNSessionId
        {
            get
            {
                // The session id is read from the tokens file once and then cached until set
                // again.
                if (_lnSessionId == null)
                {
                    _lnSessionId = GetSessionID();
                }
                return _lnSessionId;
            }
            set
            {
                _lnSessionId = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is client id valid].
        /// </summary>
        /// <value><c>true</c> if [is client id valid]; otherwise, <c>false</c>.</value>
        public bool IsClientIdValid { get; set; }

        /// <summary>
        /// Gets or sets the LSA fapp URL.
        /// </summary>
        /// <value>The fapp URL.</value>
        public string LsaFappUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is lsa filter enabled] for product-level users.
        /// </summary>
        /// <value>The is lsa filter enabled.</value>
        public bool LsaORfilterEnabled { get; set; }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        /// <value>The name of the category.</value>
        public string CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the name of the results.
        /// </summary>
        /// <value>The name of the results.</value>
        public string ResultsName { get; set; }

        private string m_currentTelbenoUserId = "None";

        /// <summary>
        /// Gets the current telbeno user id.
        /// </summary>
        /// <value>User Id.</value>
        public string CurrentTelbenoUserId
        {
            get
            {
                // A blank id reads as the None marker.
                return string.IsNullOrWhiteSpace(this.m_currentTelbenoUserId) ? "None" : this.m_currentTelbenoUserId;
            }
        }

        /// <summary>
        /// Gets the Encrypted User Id.
        /// </summary>
        /// <value>Encrypted User Id.</value>
        public string EncryptedTelbenoUserId { get; set; }

        /// <summary>
        /// Gets the entitlement of the current user.
        /// </summary>
        /// <value>The entitlement.</value>
        public UserEntitlement TelbenoUserEntitlement
        {
            get
            {
                return this._telbenoUserEntitlement;
            }

            set
            {
                this._telbenoUserEntitlement = value;
                // Assigning the entitlement always rebuilds the ribbon entitlement from it,
                // including when the value is null.
                this.TelbenoRibbonEntitlement = new RibbonEntitlement(value);
            }
        }

        /// <summary>
        /// Gets the telbeno tab entitlement.
        /// </summary>
        public RibbonEntitlement TelbenoRibbonEntitlement
        {
            get;
            private set;
        }

        private string m_currentGuid = "None";

        /// <summary>
        /// Gets the current guid.
        /// </summary>
        public string CurrentGuid
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.m_currentGuid) ? Constants.None :
                    this.m_currentGuid;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the event log is disabled by an admin.
        /// </summary>
        public bool IsEventLogDisabled { get; set; }


        /// <summary>
        /// Gets or sets a value indicating flag for displaying the Legal terms.
        /// </summary>
        public bool LegalTermsvisible
        {
            get
            {
                return this._legalTermsvisible;
            }

            set
            {
                this._legalTermsvisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the Precedent.
        /// </summary>
        public bool Precedentvisible
        {
            get
            {
                return this._precedentvisible;
            }

            set
            {
                this._precedentvisible = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating flag for displaying the Forms.
        /// </summary>
        public bool FormsVisible
        {
            get
            {
                return this._formsVisible;
            }

            set
            {
                this._formsVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the defined terms.
        /// </summary>
        public bool DefinedTermsvisible
        {
            get
            {
                return this._definedTermsvisible;
            }

            set
            {
                this._definedTermsvisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the clauses.
        /// </summary>
        public bool Clausesvisible
        {
            get
            {
                return this._clausesvisible;
            }

            set
            {
                this._clausesvisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the legislationtitles.
        /// </summary>
        public bool LegislationtitlesVisible
        {
            get
            {
                return this._legislationtitlesVisible;
            }

            set
            {
                this._legislationtitlesVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the Case Citations.
        /// </summary>
        public bool CaseCitationsVisible
        {
            get
            {
                return this._caseCitationsVisible;
            }

            set
            {
                this._caseCitationsVisible = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating flag for displaying the companies.
        /// </summary>
        public bool Companiesvisible
        {
            get
            {
                return this._companiesvisible;
            }

            set
            {
                this._companiesvisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the organization.
        /// </summary>
        public bool Organizationvisible
        {
            get
            {
                return this._organizationvisible;
            }

            set
            {
                this._organizationvisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the Judges.
        /// </summary>
        public bool Judgesvisible
        {
            get
            {
                return this._judgesvisible;
            }

            set
            {
                this._judgesvisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the attorney.
        /// </summary>
        public bool AttorneyVisible
        {
            get
            {
                return this._attorneyVisible;
            }

            set
            {
                this._attorneyVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating flag for displaying the lawfirm.
        /// </summary>
        public bool LawFirmVisible
        {
            get
            {
                return this._lawFirmVisible;
            }

            set
            {
                this._lawFirmVisible = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Prevents a default instance of the <see cref="Preferences"/> class from being created.
        /// </summary>
        private Preferences()
        {
            try
            {
                // The user id is read here before ResetPreferences, which replaces it with the
                // decrypted value.
                this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
                XElement userTokens = _clientDataFile.Root.Element(Constants.CurrentUserIdKey);
                if (userTokens == null)
                {
                    // A missing user id node is added in memory with the None marker; this
                    // document is not saved here.
                    _clientDataFile.Root.Add(new XElement(Constants.CurrentUserIdKey, new XAttribute(Constants.Value, Constants.None)));
                    userTokens = _clientDataFile.Root.Element(Constants.CurrentUserIdKey);
                }
                this.m_currentTelbenoUserId = userTokens.Attribute(Constants.Value).Value;
                // Published before the reset, which reaches Preferences.Current again through
                // MultipleJurisdiction for a federal choice with tribal courts.
                _current = this;
                this.ResetPreferences();
            }
            catch (Exception ex)
            {
                // Any failure during construction is only logged, so the instance may exist with
                // its preferences unset; one that could not read the client data is built again
                // by Current.
                AddInTrace.WriteException(ex);
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Resets the preferences.
        /// </summary>
        public void ResetPreferences()
        {
            try
            {
                this.ConfigDocument = TelbenoVcmConfiguration.Current.LoadConfigFile();
                this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
                if (File.Exists(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.LsaConfigPath))
                {
                    this._lsaConfigFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.LsaConfigPath);
                }

                this.ResetUserPreferences();

                this.ResetJurisdictionSettings();

                this.ResetBackgroundSettings();
                this.ResetEventSetting();

                DefaultContentType = new ContentType();
                if (UserPreferencesElement != null)
                {
                    DefaultContentType.ContentTypeElement = ConfigDocument.Element(Constants.ConfigurationNode).Descendants(Constants.ContentTypeNode)
                            .ToList().Find(elem => elem.CompareXElement(UserPreferencesElement.Element(Constants.ContentTypeNode)));
                }
                if (DefaultContentType.ContentTypeElement == null)
                {
                    // When the user has no content type, or it matches nothing in the
                    // configuration, the first content type in the configuration is used; First
                    // throws if the configuration has none, and the outer catch then logs it and
                    // stops the reset at this point.
                    DefaultContentType.ContentTypeElement = ConfigDocument.Element(Constants.ConfigurationNode).Descendants(Constants.ContentTypeNode).First();
                }
                if (DefaultContentType.ContentTypeElement != null)
                {
                    DefaultContentType.ContentTypeId = DefaultContentType.ContentTypeElement.Attribute(Constants.ContextAttribute).Value;
                    DefaultContentType.ContentTypeTitle = DefaultContentType.ContentTypeElement.Attribute(Constants.TitleAttribute).Value;
                }
                // Entitlement can be null here when decryption failed during the user-preference
                // reset; it then counts as no matters entitlement.
                if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen) && this.TelbenoUserEntitlement?.Matters == true)
                {
                    if (!string.IsNullOrWhiteSpace(ClientIdManager.RetrieveClientIdValue()))
                    {
                        DisplayClientID = false;
                    }
                    else
                    {
                        DisplayClientID = ClientIdManager.RetrieveClientIdDisplayFlag();
                    }
                }
                else
                {
                    DisplayClientID = ClientIdManager.RetrieveClientIdDisplayFlag();
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resets the event setting.
        /// </summary>
        private void ResetEventSetting()
        {
            bool eventValue;
            // The events-and-pins node and its track-event child must both exist in a ZalsaRen
            // preference document, otherwise the chained Element calls throw a null reference
            // before TryParse runs.
            if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen)
                 && this.UserPreferencesElement != null && bool.TryParse(this.UserPreferencesElement.Element(Constants.EventsAndPinsNode).Element(Constants.TrackEventNode).Attribute("value").Value, out eventValue))
            {
                // The stored preference says whether events are tracked, so the log-disabled flag
                // is its negation; a value that does not parse leaves the previous flag unchanged.
                this.IsEventLogDisabled = !eventValue;
            }
        }

        /// <summary>
        /// Resets the jurisdiction settings.
        /// </summary>
        private void ResetJurisdictionSettings()
        {
            DefaultJurisdiction = new Jurisdiction();
            if (UserPreferencesElement != null)
            {
                // The configuration jurisdiction whose XML matches the user's saved jurisdiction
                // element is chosen, so the default refers to the configuration's copy rather than
                // the user's.
                DefaultJurisdiction.JurisdictionElement = ConfigDocument.Element(Constants.ConfigurationNode).Descendants(Constants.JurisdictionNode)
                        .ToList().Find(elem => elem.CompareXElement(UserPreferencesElement.Element(Constants.JurisdictionNode)));
            }
            if (DefaultJurisdiction.JurisdictionElement == null)
            {
                // Fallback to the first configured jurisdiction; the configuration must hold at
                // least one, or First throws.
                DefaultJurisdiction.JurisdictionElement = ConfigDocument.Element("configuration").Descendants("jurisdiction").First();
            }
            DefaultJurisdiction.JurisdictionId = DefaultJurisdiction.JurisdictionElement.Attribute("id").Value;
            DefaultJurisdiction.JurisdictionTitle = DefaultJurisdiction.JurisdictionElement.Attribute("title").Value;
            if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen))
            {
                //multi jurisdiction setting
                if (UserPreferencesElement != null)
                    DefaultJurisdictionList = new MultipleJurisdiction(UserPreferencesElement.Element(Constants.MultiJurisdictionsNode));
                // An empty multi-jurisdiction set, with no all, federal or state entries, is
                // treated the same as none and replaced by a list holding only the first
                // configured jurisdiction.
                if (DefaultJurisdictionList == null || (DefaultJurisdictionList.AllJurisdiction == null && DefaultJurisdictionList.Federal == null && DefaultJurisdictionList.States == null))
                {
                    var defaultJurisdiction = new XElement("jurisdictions");
                    // Adding an element that already has a parent adds a copy, so the
                    // configuration document itself is not changed.
                    defaultJurisdiction.Add(ConfigDocument.Element("configuration").Descendants("jurisdiction").First());
                    DefaultJurisdictionList = new MultipleJurisdiction(defaultJurisdiction);
                }
            }
        }

        /// <summary>
        /// Resets the user preferences.
        /// </summary>
        private void ResetUserPreferences()
        {
            //user token settings
            XElement userTokens = _clientDataFile.Root.Element(Constants.CurrentUserIdKey);
            if (userTokens != null)
            {
                // The literal marker is kept as is; any other value is decrypted and becomes the
                // plain user id.
                m_currentTelbenoUserId = userTokens.Attribute(Constants.Value).Value == Constants.None ? Constants.None : CommonFunctions.Decrypt(userTokens.Attribute(Constants.Value).Value);
                // The encrypted form is kept so the matching user node in the preference file can
                // be found by comparing encrypted values.
                EncryptedTelbenoUserId = userTokens.Attribute(Constants.Value).Value == Constants.None ? null : userTokens.Attribute(Constants.Value).Value;
            }
            else
            {
                this.EncryptedTelbenoUserId = null;
            }

            if (m_currentTelbenoUserId == null)
            {
                m_currentTelbenoUserId = Constants.None;
            }

            XElement userId = _clientDataFile.Root.Element(Constants.EntitlementNode);

            // With no signed-in user and no SAML authentication file, the feature-default
            // entitlement is used and no user preferences are loaded.
            if (m_currentTelbenoUserId == Constants.None && !CommonFunctions.IsSamlAuthFileFound)
            {
                this.TelbenoUserEntitlement = UserEntitlement.CreateFeatureDefaultInstance();
                this.DefaultJurisdiction = null;
            }
            else
            {
                if (userId != null)
                {
                    // Decryption may return an empty string; that case is logged and leaves the
                    // entitlement null.
                    var decryptedEntitlement = CommonFunctions.Decrypt(userId.Attribute(Constants.Value).Value);
                    UserEntitlement tmpEntitlement = null;
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(decryptedEntitlement))
                        {
                            tmpEntitlement = UserEntitlement.CreateInstance(decryptedEntitlement);
                        }
                        else
                        {
                            AddInTrace.WriteError("The User entitlement decryption has failed!");
                        }
                    }
                    catch (Exception ex)
                    {
                        AddInTrace.WriteException(ex);
                    }

                    // The entitlement is assigned even when null, which also rebuilds the ribbon
                    // entitlement from that value.
                    this.TelbenoUserEntitlement = tmpEntitlement;

                    // Reads from the newly assigned entitlement; a failed decryption counts as no
                    // LSA firm entitlement.
                    if (this.TelbenoUserEntitlement?.LsaFirm == true)
                    {
                        SetLsaFappDetails();
                    }
                }

                // Preferences already in memory, such as those applied by SavePreferences, take
                // priority over the file on disk.
                if (UserPreferencesElement == null)
                {
                    var userPreferenceFilePath = TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.UserPreferencePath;

                    if (File.Exists(userPreferenceFilePath))
                    {
                        this._userPreferencesDocument = XDocument.Load(userPreferenceFilePath);
                        // The preference file holds one node per user; the one whose value equals
                        // this user's encrypted id is picked, and no match leaves the preferences
                        // null.
                        var userPreferencesElement =
                            _userPreferencesDocument.Root.Elements(Constants.CurrentUserIdKey)
                                                   .FirstOrDefault(elem => elem.Attribute(Constants.Value).Value == this.EncryptedTelbenoUserId);

                        if (userPreferencesElement != null)
                        {
                            this.UserPreferencesElement = userPreferencesElement.Element(Constants.PreferencesNode);
                        }
                    }
                }

                // Without stored preferences a copy of the defaults is built; the copy keeps
                // DefaultPreferencesElement itself from being changed.
                if (UserPreferencesElement == null && DefaultPreferencesElement != null)
                {
                    var preferenceElement = new XElement(DefaultPreferencesElement);
                    // The default background checkboxes are replaced with the configuration's
                    // list, filtered per adaptation the same way as in ResetBackgroundSettings.
                    preferenceElement.Element("backgroundfeatures").Elements("checkbox").Remove();

                    if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRenUK))
                    {
                        preferenceElement.Element("backgroundfeatures").Add(this.ConfigDocument.Root.Element("backgroundfeatures").Elements("checkbox").Where(x => x.Value != "Organisations"));
                    }
                    else if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.RenveNia))
                    {
                        preferenceElement.Element("backgroundfeatures").Add(this.ConfigDocument.Root.Element("backgroundfeatures").Elements("checkbox").Where(x => x.Value != "Legal Terms"));
                    }
                    else
                    {
                        preferenceElement.Element("backgroundfeatures").Add(this.ConfigDocument.Root.Element("backgroundfeatures").Elements("checkbox"));
                    }
                    if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRen))
                    {
                        // In ZalsaRen, users entitled to LPA or LPA only also get the
                        // analyse-document feature checkboxes as background features.
                        if (this.TelbenoUserEntitlement?.LPA == true || this.TelbenoUserEntitlement?.LPAOnly==true  )
                        {
                            preferenceElement.Element(Constants.BackGroundFeaturesNode).Add(this.ConfigDocument.Root.Element(Constants.AnalyzeDocFeaturesNode).Elements(Constants.CheckBox));
                        }
                    }

                    // Citation-format defaults from the configuration are written into the copy
                    // before it becomes the active preferences.
                    UpdateDefaultPreferencesFromConfig(preferenceElement);
                    UserPreferencesElement = preferenceElement;
                }
            }
        }


        /// <summary>
        /// Resets the background settings.
        /// </summary>
        private void ResetBackgroundSettings()
        {
            if (UserPreferencesElement != null && UserPreferencesElement.Element(Constants.BackgroundFeaturesPara) != null)
            {
                // This is a lazy query over the live element, so later edits to the preference
                // checkboxes show up on the next enumeration.
                BackgroundFeatures = UserPreferencesElement.Element(Constants.BackgroundFeaturesPara).Elements("checkbox");
            }
            else if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.ZalsaRenUK))
            {
                BackgroundFeatures = ConfigDocument.Root.Element(Constants.BackgroundFeaturesPara).Elements("checkbox").Where(x => x.Value != "Organisations");
            }
            else if (TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation.Equals(TelbenoAdaptation.RenveNia))
            {
                BackgroundFeatures = ConfigDocument.Root.Element(Constants.BackgroundFeaturesPara).Elements("checkbox").Where(x => x.Value != "Legal Terms");
            }
            else
            {
                BackgroundFeatures = ConfigDocument.Root.Element(Constants.BackgroundFeaturesPara).Elements("checkbox");
            }

            //Backgroundfeatures visibility reset 

            this.LegalTermsvisible = false;
            // Every flag is cleared first so that a feature removed since the last reset no longer
            // shows.
            this.Precedentvisible = false;
            this.DefinedTermsvisible = false;
            this.Clausesvisible = false;
            this.Companiesvisible = false;
            this.Organizationvisible = false;
            this.AttorneyVisible = false;
            this.Judgesvisible = false;
            this.LawFirmVisible = false;
            this.LegislationtitlesVisible = false;
            this.CaseCitationsVisible = false;
            this.FormsVisible = false;


            if (BackgroundFeatures != null)
            {
                foreach (var features in BackgroundFeatures)
                {

                    // Several labels map to one flag so each adaptation's wording, for example
                    // organisations and organizations, turns on the same feature.
                    switch (features.Value)
                    {
                        case Constants.legalTermOfArt:
                        case Constants.legalTerms:
                        case Constants.legalTerm:
                            this.LegalTermsvisible = true;
                            break;

                        case Constants.precedents:
                            this.Precedentvisible = true;
                            break;

                        case Constants.definedTerms:
                            this.DefinedTermsvisible = true;
                            break;

                        case Constants.clausesTitle:
                            this.Clausesvisible = true;
                            break;

                        case Constants.organizations:
                            this.Organizationvisible = true;
                            break;

                        case Constants.organisations:
                            this.Organizationvisible = true;
                            break;

                        case Constants.companies:
                            this.Companiesvisible = true;
                            break;

                        case Constants.judges:
                            this.Judgesvisible = true;
                            break;

                        case Constants.attorneys:
                            this.AttorneyVisible = true;
                            break;

                        case Constants.counsel:
                            this.AttorneyVisible = true;
                            break;

                        case Constants.lawFirms:
                            this.LawFirmVisible = true;
                            break;

                        case Constants.legislationTitle:
                            this.LegislationtitlesVisible = true;
                            break;

                        case Constants.caseCitationsAndName:
                        case Constants.caseReferencesNamesAndCitations:
                        case Constants.shepardsSignalIndicatorAndCitations:
                        case Constants.casesStatutesAndRegulations:
                        case Constants.caCaseCitations:
                            this.CaseCitationsVisible = true;
                            break;

                        case Constants.forms:
                            this.FormsVisible = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the zoom value.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns></returns>
        private int GetZoomValue(string elementName)
        {
            // 100 is returned when neither the user nor the default preferences hold the element
            // or its first attribute is not an integer.
            var zoomValue = 100;

            XElement userZoomElement = null;
            if (UserPreferencesElement != null)
            {
                userZoomElement = UserPreferencesElement.Element(elementName);
            }
            if (userZoomElement == null && DefaultPreferencesElement != null)
            {
                userZoomElement = DefaultPreferencesElement.Element(elementName);
            }
            int parsedZoom;
            // Only the first attribute is read, whatever its name.
            if (userZoomElement != null && Int32.TryParse(userZoomElement.FirstAttribute.Value, out parsedZoom))
            {
                zoomValue = parsedZoom;
            }
            return zoomValue;
        }

        /// <summary>
        /// Gets the size of the sign in dialog.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns></returns>
        private double GetSignInDialogSize(string attributeName)
        {
            double signInDialog = 0;
            // The file is reloaded on every read so the size saved by SaveSignInDialogSize is seen
            // straight away; the size is 0 when the element is missing or does not parse.
            this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
            XElement signInDialogElement = this._clientDataFile.Root.Element("signindialog");
            double parsedSize;
            // An element present without the requested attribute throws a null reference, which is
            // not caught here.
            if (signInDialogElement != null && Double.TryParse(signInDialogElement.Attribute(attributeName).Value, out parsedSize))
            {
                signInDialog = parsedSize;
            }
            return signInDialog;
        }

        /// <summary>
        /// Saves the size of the sign in dialog.
        /// </summary>
        /// <param name="dialogHeight">Height of the dialog.</param>
        /// <param name="dialogWidth">Width of the dialog.</param>
        public void SaveSignInDialogSize(string dialogHeight, string dialogWidth)
        {
            // Reloading before the change keeps other entries written to the client data file
            // since the last load.
            this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
            XElement signInDialogElement = this._clientDataFile.Root.Element("signindialog");
            if (signInDialogElement == null)
            {
                signInDialogElement = new XElement("signindialog");
                this._clientDataFile.Root.Add(signInDialogElement);
            }
            signInDialogElement.SetAttributeValue("height", dialogHeight);
            signInDialogElement.SetAttributeValue("width", dialogWidth);
            this._clientDataFile.Save(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
        }

        /// <summary>
        /// Gets the preference property flg.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="xmlElement">The XML element.</param>
        /// <param name="parentElementName">Name of the parent element.</param>
        /// <returns></returns>
        public bool GetPreferencePropertyFlg(string elementName, XElement xmlElement, string parentElementName = null)
        {
            var showpreference = false;
            try
            {
                XElement propertyName = null;
                if (xmlElement != null)
                {
                    propertyName = xmlElement.Element(elementName);
                }
                // When the user's section lacks the setting, the default preferences are searched,
                // under the named parent section when one is given.
                if (propertyName == null && DefaultPreferencesElement != null)
                {
                    if (parentElementName != null)
                        propertyName = DefaultPreferencesElement.Element(parentElementName).Element(elementName);
                    else
                        propertyName = DefaultPreferencesElement.Element(elementName);
                }
                var value = false;
                // Any missing element, missing attribute or unparsable value results in false; a
                // missing parent in the defaults throws and is also turned into false by the
                // catch.
                if (propertyName != null && bool.TryParse(propertyName.Attribute("value").Value, out value))
                {
                    showpreference = value;
                }
                return showpreference;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [GetLinkToCiteProperty].
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>GetLinkToCiteProperty status</returns>
        private bool GetLinkToCiteProperty(string elementName)
        {
            var showLinkToCiteProperty = false;
            try
            {
                XElement destElement = LinkToCitesElement.Element(elementName);
                if (destElement == null)
                {
                    // The fallback reads the cited-docs section of the defaults, not the
                    // link-to-cites section.
                    destElement = DefaultPreferencesElement.Element(Constants.ForGetCitedDocsPara).Element(elementName);
                }
                var value = false;
                if (destElement != null && bool.TryParse(destElement.Attribute("value").Value, out value))
                {
                    showLinkToCiteProperty = value;
                }
                return showLinkToCiteProperty;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [citation formatting] preference exists or not.
        /// </summary>
        /// <value><c>true</c> if [citation format property]; otherwise, <c>false</c>.</value>
        private bool GetCitationFormatProperty(string elementName)
        {
            var showcitationFormatProperty = false;
            try
            {
                // A null citation format element throws here and the catch returns false.
                XElement destElement = CitationFormatElement.Element(elementName);
                if (destElement == null)
                {
                    destElement = DefaultPreferencesElement.Element(Constants.CitationFormatNode).Element(elementName);
                }
                var value = false;
                if (destElement != null && bool.TryParse(destElement.Attribute("value").Value, out value))
                {
                    showcitationFormatProperty = value;
                }
                return showcitationFormatProperty;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show version alert].
        /// </summary>
        /// <returns></returns>
        private bool GetVersionAlert()
        {
            var versionAlert = false;
            var versionalertelement = UserPreferencesElement?.Element("suppressalertversion");
            if (versionalertelement != null)
            {
                // The stored value suppresses the alert, so the result is inverted: true means
                // show the alert; a value that is not a boolean throws.
                versionAlert = Convert.ToBoolean(versionalertelement.FirstAttribute.Value);
            }
            return !versionAlert;
        }


        /// <summary>
        /// Gets the suppress remove metadata reminder.
        /// </summary>
        /// <returns>
        /// Removal status
        /// </returns>
        private bool GetSuppressRemoveMetadataReminderValue()
        {
            var removeMetadata = false;
            var suppressRemoveMetadataElement = UserPreferencesElement?.Element("suppressRemoveMetadataReminder");
            if (suppressRemoveMetadataElement != null)
            {
                // A value other than true or false throws a FormatException to the caller.
                removeMetadata = Convert.ToBoolean(suppressRemoveMetadataElement.FirstAttribute.Value);
            }

            return removeMetadata;
        }

        /// <summary>
        /// Saves the preferences.
        /// Applies the default and user preference XML from the response,
        /// raises the update events and reloads all the preferences.
        /// </summary>
        /// <param name="prefResponse">User Preference Response</param>
        /// <param name="fireEvent">if set to <c>true</c> [fire event].</param>
        /// <param name="savetoDB">if set to <c>true</c> [savetoDB].</param>
        public void SavePreferences(UserPreferenceDataResponse prefResponse, bool fireEvent = true, bool savetoDB = false)
        {
            try
            {
                if (prefResponse != null)
                {
                    // Empty strings in the response mean that part was not sent; malformed XML
                    // throws and is logged by the catch.
                    XElement defaultPreference = string.IsNullOrEmpty(prefResponse.DefaultPreferenceXml) ? null : XElement.Parse(prefResponse.DefaultPreferenceXml);
                    XElement userPreference = string.IsNullOrEmpty(prefResponse.UserPreferenceXml) ? null : XElement.Parse(prefResponse.UserPreferenceXml);

                    // The defaults are kept when the response has none, while absent user XML
                    // clears the user preferences so the reset rebuilds them from file or
                    // defaults.
                    if (defaultPreference != null)
                    {
                        DefaultPreferencesElement = new XElement(defaultPreference);
                    }

                    if (userPreference == null)
                    {
                        UserPreferencesElement = null;
                    }
                    else
                    {
                        UserPreferencesElement = new XElement(userPreference);
                    }

                    // Events are raised before the reset, so handlers see the new elements but
                    // derived settings such as background flags still hold old values.
                    if (fireEvent && OnPreferenceUpdated != null)
                    {
                        OnPreferenceUpdated(prefResponse);
                    }

                    if (savetoDB && OnPreferenceUpdatedSavetoDB != null)
                    {
                        OnPreferenceUpdatedSavetoDB(prefResponse);
                    }
                }
                // The reset also runs when the response is null.
                this.ResetPreferences();
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Updates the telbeno user id.
        /// </summary>
        public void UpdateUserID()
        {
            try
            {
                if (OnUserIDChanged != null)
                {
                    OnUserIDChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the entitlement mapping for current user.
        /// </summary>
        /// <returns>Entitlement Collection.</returns>
        public string GetEntitlementMappingForCurrentUser()
        {
            var entitlementMapping = string.Empty;
            try
            {
                // Every public boolean property of the entitlement that is true is mapped through
                // the configuration's feature mapping, lower-cased by name.
                foreach (var propInfo in Current.TelbenoUserEntitlement.GetType().GetProperties())
                {
                    if (propInfo.PropertyType.Name.Equals("Boolean") && (bool)Current.TelbenoUserEntitlement.GetType().GetProperty(propInfo.Name).GetValue(
                                                                 Current.TelbenoUserEntitlement, null))
                    {
                        var entitlementName = propInfo.Name.ToLower();

                        if (string.IsNullOrEmpty(entitlementMapping))
                        {
                            // If the first mapping is empty the next non-empty value becomes the
                            // first, so the list never starts with a comma.
                            entitlementMapping = MapEntitlementText(ConfigDocument.Root.Element("FeatureMapping"), entitlementName);
                        }
                        else
                        {
                            string entitlementValue = MapEntitlementText(ConfigDocument.Root.Element("FeatureMapping"), entitlementName);

                            if (!string.IsNullOrEmpty(entitlementValue))
                            {
                                // Values are joined by commas, for example "a" and "b" give "a,b".
                                entitlementMapping = entitlementMapping + "," + entitlementValue;
                            }
                        }
                    }
                }


                return entitlementMapping;
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
                return entitlementMapping;
            }
        }

        /// <summary>
        /// Maps the entitlement text.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <param name="telbenoUserEntitlement">The telbeno user entitlement.</param>
        /// <returns>feature mapping for keypad preferences.</returns>
        private string MapEntitlementText(XElement xElement, string telbenoUserEntitlement)
        {
            var featureMapping = String.Empty;
            try
            {
                // A Feature element without an id attribute throws inside the lookup and the catch
                // gives an empty string.
                XElement ribbonElement = xElement.Elements("Feature").FirstOrDefault(entitlement => entitlement.Attribute("id").Value == telbenoUserEntitlement);

                if (ribbonElement != null)
                {
                    featureMapping = ribbonElement.Attribute("value").Value;
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
                featureMapping = string.Empty;
            }

            return featureMapping;
        }
        /// <summary>
        /// Saves the current telbeno user id.
        /// </summary>
        /// <param name="currentTelbenoUserId">The current telbeno user id.</param>
        /// <returns>
        /// Saved User id
        /// </returns>
        public XElement SaveCurrentTelbenoUserId(string currentTelbenoUserId)
        {
            XElement updatedXml = null;
            try
            {
                // The id is set in memory before the file is loaded, so it stays changed even when
                // loading throws.
                this.m_currentTelbenoUserId = currentTelbenoUserId;
                this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
                if (this.ConfigDocument == null)
                {
                    this.ConfigDocument = TelbenoVcmConfiguration.Current.LoadConfigFile();
                }
                XElement userTokens = _clientDataFile.Root.Element(Constants.CurrentUserIdKey);
                if (userTokens != null)
                {
                    // The encrypted id changes only the loaded document; this method does not save
                    // it, and it returns null on every path.
                    userTokens.Attribute(Constants.Value).Value = CommonFunctions.Encrypt(currentTelbenoUserId);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return updatedXml;
        }

        /// <summary>
        /// Saves the entitlement XML.
        /// </summary>
        /// <param name="entitlementXml">The entitlement XML.</param>
        public void SaveEntitlementXml(string entitlementXml)
        {
            try
            {
                // This uses the client data document already loaded, and the entitlement node must
                // exist, otherwise a null reference is thrown to the caller.
                XElement userEntitlement = this._clientDataFile.Root.Element(Constants.EntitlementNode);

                XElement userEntitlementXml = XDocument.Parse(entitlementXml).Root.Element("UserEntitlement");

                // Only the UserEntitlement child of the given XML's root is stored, encrypted.
                userEntitlement.Attribute(Constants.Value).Value = CommonFunctions.Encrypt(userEntitlementXml.ToString());

                this._clientDataFile.Save(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);

                // The reset reads the saved file back, so the event below carries the entitlement
                // decoded from what was just written.
                this.ResetPreferences();

                if (this.OnEntitlementUpdated != null)
                {
                    this.OnEntitlementUpdated(TelbenoUserEntitlement);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the session id.
        /// </summary>
        /// <returns></returns>
        private static string GetSessionID()
        {
            try
            {
                var sessionId = string.Empty;

                string input = File.ReadAllText($"{TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath}\\LA\\Tokens.xml");
                // The tokens file may hold escaped angle brackets, which are turned into real ones
                // before parsing.
                XDocument documentObject = XDocument.Parse(input.Replace(Constants.LessThanSymbol, Constants.LessThanSymbolNormal).Replace(Constants.GreaterThanSymbol, Constants.GreaterThanSymbolNormal));

                if (input != null)
                {
                    XElement sessionIdElement = documentObject.Descendants(Constants.SessionId).FirstOrDefault();
                    // The session id gets an LMOLA_ prefix; a file without a session element
                    // throws and ends in the catch.
                    sessionId = string.Format("LMOLA_{0}", sessionIdElement.Value);
                }

                return sessionId;
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
                // Any failure reading the tokens gives a fresh random GUID, so the id differs on
                // each failed read until one is cached by LNSessionId.
                return Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Saves the current GUID.
        /// </summary>
        /// <param name="currentGuid">The current GUID.</param>
        public void SaveCurrentGuid(string currentGuid)
        {
            try
            {
                this.m_currentGuid = currentGuid;
                this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);
                if (this.ConfigDocument == null)
                {
                    this.ConfigDocument = TelbenoVcmConfiguration.Current.LoadConfigFile();
                }

                XElement currentGuidElement = this._clientDataFile.Root.Element(Constants.GUIDNode);
                if (currentGuidElement != null)
                {
                    // The value changes only when the GUID node already exists; the file is still
                    // saved and the reset still runs when it does not.
                    currentGuidElement.Attribute(Constants.Value).Value = currentGuid;
                }

                this._clientDataFile.Save(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);

                this.ResetPreferences();

                // The entitlement event is raised here too, so listeners refresh after a GUID
                // change.
                if (this.OnEntitlementUpdated != null)
                {
                    this.OnEntitlementUpdated(this.TelbenoUserEntitlement);
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the current guid.
        /// </summary>
        public Guid GetCurrentGuid
        {
            get
            {
                string currentGuidvalue = string.Empty;

                this._clientDataFile = XDocument.Load(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.CommonClientDataPath);

                XElement currentGuidElement = this._clientDataFile.Root.Element(Constants.GUIDNode);
                if (currentGuidElement != null)
                {
                    currentGuidvalue = currentGuidElement.Attribute(Constants.Value).Value;
                }
                // A missing GUID node gives the empty Guid.
                return string.IsNullOrEmpty(currentGuidvalue) ? Guid.Empty : new Guid(currentGuidvalue);
            }
        }

        /// <summary>
        /// Determines whether [citation format setting updated].
        /// </summary>
        /// <returns></returns>
        public bool IsCitationFormatSettingUpdated()
        {
            try
            {
                // The user's citation format is compared with the default preferences' one, so
                // either being missing means nothing to compare.
                if (this.CitationFormatElement == null) return false;
                if (DefaultPreferencesElement == null) return false;
                var citationFormatElement = DefaultPreferencesElement.Element(Constants.CitationFormatNode);

                if (citationFormatElement == null) return false;
                var isUpdated = false;
                // Any user citation-format child missing in the defaults, missing a value attribute
                // on either side, or differing in value counts as updated.
                foreach (var childelement in CitationFormatElement.Elements())
                {
                    var prefCitationFormatElement = citationFormatElement.Element(childelement.Name);

                    //if the element is null, it means it is new element in citationformat
                    if (prefCitationFormatElement == null)
                    {
                        isUpdated = true;
                        break;
                    }
                    XAttribute prefAttributeValue = prefCitationFormatElement.Attribute("value");
                    XAttribute citationElementAttribute = childelement.Attribute("value");

                    // if the either attribute is not found, it is modified
                    if ((prefAttributeValue == null) || (citationElementAttribute == null))
                    {
                        isUpdated = true;
                        break;
                    }
                    if (string.Compare(citationElementAttribute.Value, prefAttributeValue.Value, StringComparison.CurrentCulture) != 0)
                    {
                        isUpdated = true;
                        break;
                    }
                }
                return isUpdated;
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Saves the lsa fapp details to config file.
        /// </summary>
        /// <param name="isClear">if set to <c>true</c> [is clear].</param>
        public void SaveLsaFappDetails(bool isClear = false)
        {
            try
            {
                if (isClear)
                {
                    this.LsaFappUrl = string.Empty;
                    this.ResultsName = string.Empty;
                    this.CategoryName = string.Empty;
                    // Clearing also disables the local LSA state, and the cleared values are
                    // written below as empty strings.
                    this.LocalLsaState = LSAState.LSAIsDisabled;
                }
                if (this._lsaConfigFile != null)
                {
                    // Each of these elements must exist in the LSA configuration file, or a null
                    // reference is logged and the save is skipped.
                    this._lsaConfigFile.Root.Element(Constants.LsaFappUrl).Attribute(Constants.Value).Value = this.LsaFappUrl ?? String.Empty;
                    // The customer id is only written when one is known, so an empty id never
                    // overwrites a stored one.
                    if (!string.IsNullOrWhiteSpace(this.TelbenoUserEntitlement.CustomerId))
                    {
                        this._lsaConfigFile.Root.Element(Constants.CustomerId).Attribute(Constants.Value).Value = CommonFunctions.Encrypt(this.TelbenoUserEntitlement.CustomerId);
                    }
                    this._lsaConfigFile.Root.Element(Constants.CategoryName).Attribute(Constants.Value).Value = this.CategoryName ?? string.Empty;
                    this._lsaConfigFile.Root.Element(Constants.ResultsName).Attribute(Constants.Value).Value = this.ResultsName ?? string.Empty;
                    this._lsaConfigFile.Save(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath + Constants.LsaConfigPath);
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the LSA fapp details from config file.
        /// </summary>
        public void SetLsaFappDetails()
        {
            try
            {
                if (this._lsaConfigFile != null)
                {
                    this.LsaFappUrl = this._lsaConfigFile.Root.Element(Constants.LsaFappUrl).Attribute(Constants.Value).Value;
                    var customerId = this._lsaConfigFile.Root.Element(Constants.CustomerId).Attribute(Constants.Value).Value;
                    // An empty stored customer id leaves the entitlement's customer id unchanged.
                    if (!customerId.Length.Equals(0))
                    {
                        this.TelbenoUserEntitlement.CustomerId = CommonFunctions.Decrypt(customerId);
                    }
                    this.CategoryName = this._lsaConfigFile.Root.Element(Constants.CategoryName).Attribute(Constants.Value).Value;
                    this.ResultsName = this._lsaConfigFile.Root.Element(Constants.ResultsName).Attribute(Constants.Value).Value;
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Maps the entitlement value.
        /// </summary>
        /// <param name="xElement">The X element.</param>
        /// <param name="telbenoUserEntitlementId">The telbeno user entitlement id.</param>
        /// <returns>Ribbon Mapping</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static string MapEntitlementValue(XElement xElement, string telbenoUserEntitlementId)
        {
            try
            {
                // A blank id or the literal None is treated as the Litigation Only ribbon.
                if (string.IsNullOrWhiteSpace(telbenoUserEntitlementId) || telbenoUserEntitlementId == "None")
                {
                    telbenoUserEntitlementId = "Litigation Only";
                }

                XElement ribbonElement = xElement.Elements("ribbon").FirstOrDefault(ribbon => ribbon.Attribute("id").Value == telbenoUserEntitlementId);

                if (ribbonElement == null)
                {
                    // The fixed list is used whenever no ribbon matches the id.
                    return "1000530,1000533,1000531";
                }
                else
                {
                    return ribbonElement.Attribute("entitlement").Value;
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Updates the default preferences from config.
        /// </summary>
        /// <param name="userPreferenceElement">The user preference element.</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private void UpdateDefaultPreferencesFromConfig(XElement userPreferenceElement)
        {
            try
            {
                if (userPreferenceElement != null && ConfigDocument != null)
                {
                    XElement defaultFormatSelection = userPreferenceElement.XPathSelectElement(Constants.XpathCitationDefaultFormat);
                    XElement caseName = userPreferenceElement.XPathSelectElement(Constants.XpathCitationCaseName);
                    XElement useIdInShortFormatCitation = userPreferenceElement.XPathSelectElement(Constants.XpathCitationUseIdInShortFormatCitation);

                    XElement citationConfigFormat = ConfigDocument.XPathSelectElement("configuration/citationformat");

                    if (citationConfigFormat == null)
                    {
                        return;
                    }

                    // The default format and case-name choices are the configuration entries
                    // flagged true, compared case-insensitively by upper-casing both sides.
                    XElement configDefaultFormatSelection = citationConfigFormat.Descendants("defaultformat").FirstOrDefault(defaultFormat => defaultFormat.Attribute("IsDefault") != null && (defaultFormat.Attribute("IsDefault").Value.ToUpper(CultureInfo.CurrentCulture) == bool.TrueString.ToUpper(CultureInfo.CurrentCulture)));
                    XElement configCaseName = citationConfigFormat.Descendants("radio").FirstOrDefault(caseNameElement => caseNameElement.Attribute("default") != null && (caseNameElement.Attribute("default").Value.ToUpper(CultureInfo.CurrentCulture) == bool.TrueString.ToUpper(CultureInfo.CurrentCulture)));
                    // The first checkbox anywhere under the configuration's citation format is
                    // used as the short-form-citation source.
                    XElement configUseIdInShortFormatCitation = citationConfigFormat.Descendants("checkbox").FirstOrDefault();
                    XAttribute attrib = null;

                    // set the default format
                    if (defaultFormatSelection != null && configDefaultFormatSelection != null)
                    {
                        // ReplaceWith puts a copy of the configuration element in the user copy,
                        // since the source still has a parent.
                        defaultFormatSelection.ReplaceWith(configDefaultFormatSelection);
                    }

                    // set the case name
                    if (caseName != null && configCaseName != null)
                    {
                        attrib = configCaseName.Attribute("value");
                        if (attrib != null)
                        {
                            caseName.SetAttributeValue("value", attrib.Value);
                        }
                    }

                    // set the use id in short form citation
                    if (useIdInShortFormatCitation != null && configUseIdInShortFormatCitation != null)
                    {
                        attrib = configUseIdInShortFormatCitation.Attribute("value");
                        if (attrib != null)
                        {
                            bool defaultValue = true;
                            if (!bool.TryParse(attrib.Value, out defaultValue))
                            {
                                // A value that does not parse counts as true.
                                defaultValue = true;
                            }

                            // The stored value is the inverse of the configuration checkbox, for
                            // example a config value of true writes False.
                            useIdInShortFormatCitation.SetAttributeValue("value", (!defaultValue).ToString());
                        }
                        else
                        {
                            // A checkbox with no value attribute writes True.
                            useIdInShortFormatCitation.SetAttributeValue("value", bool.TrueString);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sort
        /// </summary>
        /// <param name="element">element</param>
        /// <returns>Element</returns>
        private static XElement Sort(XElement element)
        {
            // Builds a new tree whose child elements are ordered by text value at every level, so
            // the callers can remove nodes without touching the preferences.
            return new XElement(
                element.Name,
                element.Attributes(),
                from child in element.Nodes()
                where child.NodeType != XmlNodeType.Element // keep all nonelements
                select child,
                from child in element.Elements().OrderBy(child => child.Value)
                select Sort(child));
        }

        #endregion
        # region DISPOSE METHODS
        /// <summary>
        /// Dispose() calls Dispose(true)
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // tell the GC that the Finalize process no longer needs
                // to be run for this object.
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                AddInTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Free other state (managed objects).
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Check to see if Dispose has already been called.
                if (!this.m_disposed)
                {
                }
                // The flag is set on every call, so further calls find it already set.
                this.m_disposed = true;
            }
            catch (Exception e)
            {
                AddInTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Finalizer finalize.
        /// </summary>
        ~Preferences()
        {
            Dispose(false);
        }
        #endregion
    }
}
