/*
 * Builds HTML for display by filling format templates from TelbenoConfiguration with HTML-encoded
 * values from citation arrays and company or organization entities. Citation and company templates
 * are cached in static fields by InitializeHtml and InitializeAUCompanyHtml, which the calling
 * converters run first. GetCompanyData reads _companyHtml, so it depends on an earlier
 * InitializeAUCompanyHtml call. The duplicate converters split comma-separated entity fields into
 * parallel arrays and emit one list item per index. They and the NZ converter place their body
 * into an intermediate HTML file at the <REPLACEBODY/> marker. The organization converters read
 * their templates directly instead of using the cached fields.
 */
namespace Telbeno.Lmo.Helper
{  
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml.Xsl;
    using System.IO;
    using System.Net;
    using LN.LMO.Shared.Contracts.Data;
    using Telbeno.Lmo.Common;
    using System.Windows.Controls;
    using TelbenoLogger = Telbeno.Lmo.Logger;

    /// <summary>
    /// The template fields below are shared by every call and overwritten each time the matching
    /// Initialize method runs.
    /// </summary>
    public static class HtmlConverter
    {
        #region private variables
        /// <summary>
        /// Adaptation id of the digital tax product
        /// </summary>
        private const int DigitalTaxAdaptationId = 1000213;

        /// <summary>
        /// This is the header part of each stream
        /// </summary>
        private static string _headerHtml;

        /// <summary>
        /// This is the item format for each citation which will be used
        /// </summary>
        private static string _itemHtml;

        /// <summary>
        /// This is the imagehtml
        /// </summary>
        private static string _imageHtml;

        /// <summary>
        /// This is the footer part of each stream
        /// </summary>
        private static string _footerHtml;

        /// <summary>
        ///  This is member of to store the company data html
        /// </summary>       
        private static string _companyHeaderHtml;

        /// <summary>
        /// This is member of to store the company data html
        /// </summary>
        private static string _companyFooterHtml;

        /// <summary>
        /// Per-company template; the Format calls in this class fill it with eleven values, {0} to
        /// {10}: name, ACN, ABN, state registration number, previous state, registration date,
        /// renewal date, former names, status, entity type and the image path.
        /// </summary>
        private static string _companyHtml;
        #endregion

        /// <summary>
        /// A failure midway is logged and leaves the fields not yet assigned with their previous
        /// values, which are null before any successful read.
        /// </summary>
        private static void InitializeHtml()
        {
            try
            {
                _headerHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("HeaderHTML");
                _footerHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("FooterHTML");
                _itemHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("ItemHTML");
                _imageHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("ImageHTML");
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method accepts the citations and from the configuration xml takes the html data
        /// and combines to form the final html to be displayed into the word window.
        /// </summary>
        /// <param name="citations">Array of citations</param>
        /// <param name="baseNumber">Base number for the unique item ids</param>
        /// <param name="signalId">Signal id</param>
        /// <param name="currentAnalysisIndex">Current analysis index</param>
        /// <param name="storyType">Story type</param>
        /// <param name="currentNarrowByIndex">Current narrow by index</param>
        /// <param name="isAlphabetical">Whether the list is sorted alphabetically</param>
        /// <param name="currentCite">Currently selected citation</param>
        /// <returns>html string</returns>
        public static string ConvertCitationsToHtml(Array citations, int baseNumber,    /* analysisnumber*/
                                                  int signalId, int currentAnalysisIndex, int storyType,
            // setting selected citeid
            int currentNarrowByIndex, bool isAlphabetical, ICitation currentCite)
        {
            // Returns string.Empty for null citations, null if anything throws, and otherwise the
            // header, one item per citation, and the footer.
            try
            {
                // variable for the href url
                if (citations == null)
                {
                    return string.Empty;
                }

                // The four templates are reloaded on every call, so the items below use the
                // current configuration values.
                InitializeHtml();
                // url to the cite in webservices
                string link = string.Empty;

                // path of the signal image
                string imagePath = string.Empty;

                //variables that are replaced while replaceing with main html


                string thename, divValue;

                // this will actually append the html and finally return the string html

                var groupHtml = new StringBuilder();

                // append the header part on first
                groupHtml.Append(_headerHtml);


                // we need unique number for each cite for unique id
                //calculate the count by adding the start
                int itemCount = baseNumber * 10;
                // Starts as "cite" and is reset after each item, so only matching citations get
                // "selectedcite".
                string DefaultClassName = "cite";

                // coloring of selected citation
                int startIndex = 0;
                // Citations are matched to the selected one by Start position, so every citation
                // with the same Start is highlighted.
                if (currentCite != null)
                    startIndex = currentCite.Start;

                if (citations != null)
                {
                    // loop through each of the cite
                    foreach (ICitation cite in citations)
                    {
                        // Incremented before use, so with baseNumber 3 the ids run 31, 32 and so
                        // on; ids from different baseNumber values stay apart only while a list
                        // has at most ten citations.
                        itemCount++;

                        // For example, "checkBox31".
                        divValue = "checkBox" + itemCount;
                        // build the url
                        link = cite.CiteUrl;

                        // Shows GetCitedDocsFullText when present, otherwise Display, encoded so
                        // markup in the text is not rendered.
                        thename = WebUtility.HtmlEncode(string.IsNullOrEmpty(cite.GetCitedDocsFullText) ? cite.Display : cite.GetCitedDocsFullText);

                        // coloring of selected cite
                        if (currentCite != null && cite.Start == startIndex)
                            DefaultClassName = "selectedcite";

                        // replace using string format to hyperlin
                        string shepardImages = string.Empty;
                        // Each signal adds one filled image fragment, and the fragments are
                        // concatenated in list order.
                        if (cite.MultiSignalList != null && cite.MultiSignalList.Count > 0)
                        {
                            foreach (SignalListData signalListData in cite.MultiSignalList)
                            {
                                bool isNeutral = false;
                                imagePath = SignalList.GetImageLocation(signalListData.ShepardsSignal);
                                // A signal with no image location is treated as neutral: it gets
                                // the RemoveHyperLink marker as its link and an empty image path.
                                if (string.IsNullOrEmpty(imagePath))
                                {
                                    isNeutral = true;
                                }
                                else
                                {
                                    // The folder path and the relative image location are joined
                                    // without a separator.
                                    imagePath = TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + imagePath;
                                }

                                // _imageHtml receives {0} as the link target and {1} as the image
                                // path.
                                shepardImages +=
                                    String.Format(CultureInfo.CurrentCulture, _imageHtml, isNeutral ? "RemoveHyperLink" : signalListData.ShepardSignalReportUrl, imagePath);
                            }
                        }
                        else
                        {
                            // Without signals a single neutral fragment is produced, so an item
                            // always has image markup.
                            shepardImages =
                                    String.Format(CultureInfo.CurrentCulture, _imageHtml,"RemoveHyperLink", string.Empty);
                        }

                        string citeItemHtml = string.Empty;
                        // Both branches pass {0} images, {1} empty, {2} link, {3} and {5} the item
                        // id, {4} text, {6} signal id, {7} analysis index, {8} story type, {9}
                        // cite id, {10} CSS class, {11} div id and {12} cite.Link. Other
                        // adaptations also pass {13}, the narrow-by index, and {14}, the
                        // alphabetical flag as 0 or 1. A template that references an index beyond
                        // those passed makes string.Format throw, and the method then returns
                        // null.
                        if ((int)TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation == DigitalTaxAdaptationId)
                        {
                            citeItemHtml = String.Format(CultureInfo.CurrentCulture, _itemHtml, shepardImages, string.Empty, link,
                                itemCount, thename, itemCount, signalId, currentAnalysisIndex, storyType, cite.Id, DefaultClassName, divValue,cite.Link);
                        }
                        else
                        {
                            citeItemHtml = String.Format(CultureInfo.CurrentCulture, _itemHtml, shepardImages, string.Empty, link,
                                itemCount, thename, itemCount, signalId, currentAnalysisIndex, storyType, cite.Id, DefaultClassName, divValue,cite.Link, currentNarrowByIndex, Convert.ToInt32(isAlphabetical));
                        }

                            // Strips the marker attribute so neutral images are not links; the
                            // removal only matches when the templates write exactly
                            // href='RemoveHyperLink' with single quotes.
                            citeItemHtml = citeItemHtml.Replace("href='RemoveHyperLink'",""); //This is to support Shepard's report url.
                        groupHtml.Append(citeItemHtml);

                        DefaultClassName = "cite";
                    }
                }

                // append the footer for the html string
                groupHtml.Append(_footerHtml);
                // return the fully created html as html string
                return groupHtml.ToString();
            }
            catch (Exception ex)
            {
                // null here, unlike string.Empty for null input, tells callers that building
                // failed.
                TelbenoLogger.AddInTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// This method accepts the entity from the companyresponse and
        /// and from the configuration xml takes the html data
        /// and combines to form the final html to be displayed into the word window.        
        /// </summary>
        /// <param name="PACCompanyData">Entity object</param>
        /// <returns>string list</returns>
        public static string ConvertCompanyToHtml(Entity PACCompanyData)
        {
            // It does not require to read again for each Citation control.              
            InitializeAUCompanyHtml();
            var groupHtml = new StringBuilder();
            groupHtml.Append(_companyHeaderHtml);
            // A null entity contributes an empty string, leaving only header and footer; templates
            // left null by a failed load append nothing.
            groupHtml.Append(GetCompanyData(PACCompanyData));
            groupHtml.Append(_companyFooterHtml);
            return groupHtml.ToString();
        }

        /// <summary>
        /// It will read the data from Entity and builds html string
        /// </summary>
        /// <param name="PACCompanyData">Entity object</param>
        /// <returns>string data</returns>
        public static string GetCompanyData(Entity PACCompanyData)
        {
            string temp = string.Empty;
            // Uses _companyHtml from the last InitializeAUCompanyHtml call; if that has never run,
            // the template is null and string.Format throws. Null entity values encode to null and
            // format as empty text.
            if (PACCompanyData != null)
            {
                temp = string.Format(CultureInfo.CurrentCulture, _companyHtml,
                WebUtility.HtmlEncode(PACCompanyData.DisplayName), WebUtility.HtmlEncode(PACCompanyData.ACN), WebUtility.HtmlEncode(PACCompanyData.ABN), WebUtility.HtmlEncode(PACCompanyData.StateRegistrationNumber), WebUtility.HtmlEncode(PACCompanyData.PreviousStateOfRegistration), WebUtility.HtmlEncode(PACCompanyData.DateOfRegistration),
                WebUtility.HtmlEncode(PACCompanyData.RenewalDate), WebUtility.HtmlEncode(PACCompanyData.FormerNames), WebUtility.HtmlEncode(PACCompanyData.Status), WebUtility.HtmlEncode(PACCompanyData.EntityType), TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + "\\image.png");
            }

            return temp;
        }

        /// <summary>
        /// This method use to intialize el string
        /// </summary>
        private static void InitializeAUCompanyHtml()
        {
            try
            {
                // Unlike InitializeHtml, this loads the three company templates, and any failure
                // is logged rather than thrown.
                _companyHeaderHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACCompanyHeaderHTML");
                _companyFooterHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACCompanyFooterHTML");
                _companyHtml = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACCompanyHTML");
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method use to convert the AUDuplicateCompany data into HTML
        /// </summary>
        /// <param name="AUCompanyData"> Entity object</param>
        /// <returns>string data</returns>
        public static string ConvertAUDuplicateCompanyToHtml(Entity AUCompanyData)
        {
            InitializeAUCompanyHtml();            
            string temp = string.Empty;
            string finalHTMLBody = string.Empty;

            // The number of entries comes from splitting DisplayName. Each other field is split
            // the same way, or becomes an array of nulls that long when missing.
            // ElementAtOrDefault gives null, which formats as empty, for short arrays. For
            // example, DisplayName "A,B,C" with ACN "1,2" yields three items, and the third has an
            // empty ACN.
            if (AUCompanyData != null && AUCompanyData.DisplayName != null)
            {
                string[] names = AUCompanyData.DisplayName.Split(',');
                int duplicatesLength = names.Length;
                string[] ACN = AUCompanyData.ACN != null ? AUCompanyData.ACN.Split(',') : new string[duplicatesLength];
                string[] ABN = AUCompanyData.ABN != null ? AUCompanyData.ABN.Split(',') : new string[duplicatesLength];
                string[] stateRegId = AUCompanyData.StateRegistrationNumber != null ? AUCompanyData.StateRegistrationNumber.Split(',') : new string[duplicatesLength];
                string[] previousStateOfreg = AUCompanyData.PreviousStateOfRegistration != null ? AUCompanyData.PreviousStateOfRegistration.Split(',') : new string[duplicatesLength];
                string[] dateOfReg = AUCompanyData.DateOfRegistration != null ? AUCompanyData.DateOfRegistration.Split(',') : new string[duplicatesLength];
                string[] DorRenewal = AUCompanyData.RenewalDate != null ? AUCompanyData.RenewalDate.Split(',') : new string[duplicatesLength];
                string[] formerNames = AUCompanyData.FormerNames != null ? AUCompanyData.FormerNames.Split(',') : new string[duplicatesLength];
                string[] status = AUCompanyData.Status != null ? AUCompanyData.Status.Split(',') : new string[duplicatesLength];
                // Every item gets "Company" as its entity type, {9}.
                string entityName = "Company";
                string EmbededPath = TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath;
                // Backslashes are doubled because a backslash starts an escape in CSS, so C:\x\
                // becomes C:\\x\\ inside the url('...') values below.
                EmbededPath = EmbededPath.Replace("\\", "\\\\");
                string body = string.Empty;
                finalHTMLBody = "<div id=\"listContainer\"><ul id=\"expList\" style=\"margin-top: 30px; font-family: Verdana; font-size:16px; font-weight: regular;\">";
                string styleString = @"<style type='text/css'>
                                    #expList .collapsed {
                                        background-image: url('" + EmbededPath + @"collapsed.png');
                                    }
                                    #expList .expanded {
                                        background-image: url('" + EmbededPath + @"expanded.png');
                                    }
                                    #expList {
                                    clear: both;
                                    }
                                    </style>";
                body += styleString;
                // Each entry becomes a list item holding the filled company template and the
                // duplicate footer, which is read from configuration on every pass.
                for (int index = 0; index < duplicatesLength; index++)
                {
                    body += "<li>" + WebUtility.HtmlEncode(names[index]) + "<ul>";
                    temp = string.Format(CultureInfo.CurrentCulture, _companyHtml,
                    WebUtility.HtmlEncode(names[index]), WebUtility.HtmlEncode(ACN.ElementAtOrDefault(index)), WebUtility.HtmlEncode(ABN.ElementAtOrDefault(index)), WebUtility.HtmlEncode(stateRegId.ElementAtOrDefault(index)), WebUtility.HtmlEncode(previousStateOfreg.ElementAtOrDefault(index)), WebUtility.HtmlEncode(dateOfReg.ElementAtOrDefault(index)),
                    WebUtility.HtmlEncode(DorRenewal.ElementAtOrDefault(index)), WebUtility.HtmlEncode(formerNames.ElementAtOrDefault(index)), WebUtility.HtmlEncode(status.ElementAtOrDefault(index)), entityName, TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + "\\image.png");
                    body += temp;
                    body += TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACDuplicateCompanyFooterHTML");
                    body += "</ul></li>";
                    body += "</br></br>";
                }

                finalHTMLBody += body + "</ul></div>";
            }

            // Without an entity or DisplayName the marker is replaced with an empty body. There is
            // no try block, so a missing file throws to the caller.
            temp = File.ReadAllText(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + @"AUDuplicateCompanyIntermediate.html");
            temp = temp.Replace("<REPLACEBODY/>", finalHTMLBody);
            return temp;
        }

        /// <summary>
        /// This method is used to convert organization response to HTML
        /// </summary>
        /// <param name="PACOrganizationData"> Entity object</param>
        /// <returns>string data</returns>
        public static string ConvertOrganizationToHtml(Entity PACOrganizationData)
        {
            // It does not require to read again for each Citation control.              
            string temp = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACCompanyHeaderHTML");

            // Header and footer are read straight from configuration; the cached company fields
            // are neither used nor updated.
            string companyFooter = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACCompanyFooterHTML");
            var groupHtml = new StringBuilder();
            groupHtml.Append(temp);
            groupHtml.Append(GetOrganizationData(PACOrganizationData));
            groupHtml.Append(companyFooter);
            return groupHtml.ToString();
        }

        /// <summary>
        /// It will read the data from Entity and builds html string
        /// </summary>
        /// <param name="PACOrganizationData">Entity object</param>
        /// <returns>string data</returns>
        private static string GetOrganizationData(Entity PACOrganizationData)
        {
            string temp = string.Empty;
            if (PACOrganizationData != null)
            {
                // The organization template gets eight values, {0} to {7}: display, business name
                // status, registration date, renewal date, cancellation date, former state number,
                // previous state and the image path.
                temp = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACOrganizationHTML");
                temp = string.Format(CultureInfo.CurrentCulture, temp,
                WebUtility.HtmlEncode(PACOrganizationData.Display), WebUtility.HtmlEncode(PACOrganizationData.BusinessNameStatus), WebUtility.HtmlEncode(PACOrganizationData.DateOfRegistration), WebUtility.HtmlEncode(PACOrganizationData.RenewalDate), WebUtility.HtmlEncode(PACOrganizationData.DateOfCancellation),
                WebUtility.HtmlEncode(PACOrganizationData.FormerStateNumber), WebUtility.HtmlEncode(PACOrganizationData.PreviousStateOfRegistration), TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + "\\image.png");
            }

            return temp;
        }

        /// <summary>
        /// This method use to convert the AUDuplicateOrganizations data into HTML
        /// </summary>
        /// <param name="AUOrganizationData"> Entity object</param>
        /// <returns>string data</returns>
        public static string ConvertAUDuplicateOrganizationsToHtml(Entity AUOrganizationData)
        {
            // The template is read once and reused for every entry.
            string temp = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACOrganizationHTML");            
            string temp1 = string.Empty;
            string finalHTMLBody = string.Empty;

            // Here the number of entries comes from splitting ABN, and the other fields are
            // aligned to it by index.
            if (AUOrganizationData != null && AUOrganizationData.ABN != null)
            {
                string[] ABN = AUOrganizationData.ABN != null ? AUOrganizationData.ABN.Split(',') : new string[1];
                int duplicatesLength = ABN.Length;
                string[] businessNameStatus = AUOrganizationData.BusinessNameStatus != null ? AUOrganizationData.BusinessNameStatus.Split(',') : new string[duplicatesLength];
                string[] prevStNo = AUOrganizationData.PreviousStateOfRegistration != null ? AUOrganizationData.PreviousStateOfRegistration.Split(',') : new string[duplicatesLength];
                string[] dateOfReg = AUOrganizationData.DateOfRegistration != null ? AUOrganizationData.DateOfRegistration.Split(',') : new string[duplicatesLength];
                string[] DorRenewal = AUOrganizationData.RenewalDate != null ? AUOrganizationData.RenewalDate.Split(',') : new string[duplicatesLength];
                string[] formerStateNo = AUOrganizationData.FormerStateNumber != null ? AUOrganizationData.FormerStateNumber.Split(',') : new string[duplicatesLength];
                string[] DofC = AUOrganizationData.DateOfCancellation != null ? AUOrganizationData.DateOfCancellation.Split(',') : new string[duplicatesLength];
                string EmbededPath = TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath;
                EmbededPath = EmbededPath.Replace("\\", "\\\\");
                string body = string.Empty;
                finalHTMLBody = "<div id=\"listContainer\"><ul id=\"expList\" style=\"margin-top: 30px; font-family: Verdana; font-size:16px; font-weight: regular;\">";
                string styleString = @"<style type='text/css'>
                                    #expList .collapsed {
                                        background-image: url('" + EmbededPath + @"collapsed.png');
                                    }
                                    #expList .expanded {
                                        background-image: url('" + EmbededPath + @"expanded.png');
                                    }
                                    #expList {
                                    clear: both;
                                    }
                                    </style>";
                body += styleString;
                for (int index = 0; index < duplicatesLength; index++)
                {
                    // Unlike the company variant, every entry uses the unsplit Display for both
                    // its heading and {0}.
                    body += "<li>" + WebUtility.HtmlEncode(AUOrganizationData.Display) + "<ul>";
                    // The argument order matches GetOrganizationData, so one PACOrganizationHTML
                    // template serves both.
                    temp1 = string.Format(CultureInfo.CurrentCulture, temp,
                    WebUtility.HtmlEncode(AUOrganizationData.Display), WebUtility.HtmlEncode(businessNameStatus.ElementAtOrDefault(index)), WebUtility.HtmlEncode(dateOfReg.ElementAtOrDefault(index)), WebUtility.HtmlEncode(DorRenewal.ElementAtOrDefault(index)), WebUtility.HtmlEncode(DofC.ElementAtOrDefault(index)),
                    WebUtility.HtmlEncode(formerStateNo.ElementAtOrDefault(index)), WebUtility.HtmlEncode(prevStNo.ElementAtOrDefault(index)), TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + "\\image.png");
                    body += temp1;
                    // The company duplicate footer and, below, the company intermediate file are
                    // reused for organizations.
                    body += TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACDuplicateCompanyFooterHTML");
                    body += "</ul></li>";
                    body += "</br></br>";
                }

                finalHTMLBody += body + "</ul></div>";
            }

            temp1 = File.ReadAllText(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + @"AUDuplicateCompanyIntermediate.html");
            temp1 = temp1.Replace("<REPLACEBODY/>", finalHTMLBody);
            return temp1;
        }

        /// <summary>
        /// This method use to convert the NZCompany data into HTML
        /// </summary>
        /// <param name="NZCompanyData">Entity object</param>
        /// <returns>string</returns>
        public static string ConvertNZCompanyToHtml(Entity NZCompanyData)
        {
            string finalHTMLBody = string.Empty;
            // Rows are counted from CompanyURL; CompanyType and CompanyDate are aligned by index.
            // With URLs "u1,u2" and type "Registered", row 2 has an empty status.
            if (NZCompanyData != null && NZCompanyData.CompanyURL != null)
            {
                int duplicatesLength = NZCompanyData.CompanyURL.Split(',').Length;
                string[] urls = NZCompanyData.CompanyURL.Split(',');
                string[] companyTypes = NZCompanyData.CompanyType != null ? NZCompanyData.CompanyType.Split(',') : new string[duplicatesLength];
                string[] dateOfReg = NZCompanyData.CompanyDate != null ? NZCompanyData.CompanyDate.Split(',') : new string[duplicatesLength];
                // index is the 1-based row number shown in the first column, while duplicatesIndex
                // addresses the arrays.
                int index = 1;
                string body = "";
                for (int duplicatesIndex = 0; duplicatesIndex < duplicatesLength; duplicatesIndex++)
                {
                    // Each row links its URL, encoded for the href attribute, to the same Display
                    // text; the Status column shows CompanyType.
                    body += "<tr style=\"font-family:Verdana; font-size: 12px; font-weight: normal; line-height: 36px\"><td>" + index + ".</td><td><a target=\"_blank\" href=\"" +
                        WebUtility.HtmlEncode(urls[duplicatesIndex]) + "\">" + WebUtility.HtmlEncode(NZCompanyData.Display) +
                        "</a></td><td>" + WebUtility.HtmlEncode(companyTypes.ElementAtOrDefault(duplicatesIndex)) + "</td><td>" + WebUtility.HtmlEncode(dateOfReg.ElementAtOrDefault(duplicatesIndex)) + "</td></tr>";

                    index = index + 1;
                }

                finalHTMLBody = "<body style=\"margin-top: 24px;margin-left: 12px;margin-right: 20px\"><table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" style=\"vertical-align:top\"><tr align=\"left\" style=\"font-family:Verdana; font-size: 16px; font-weight: normal\"><td></td><td align=\"left\">Name</td><td align=\"left\">Status</td><td align=\"left\">Date</td></tr>" + body + "</table></body>";
            }

            // A null entity or CompanyURL leaves the body empty, so the marker is replaced with
            // nothing.
            string temp = File.ReadAllText(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + @"NZCompanyIntermediate.html");
            return temp.Replace("<REPLACEBODY/>", finalHTMLBody);
        }
    }
}
