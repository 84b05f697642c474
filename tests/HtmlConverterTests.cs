/*
 * Checks the HTML strings that HtmlConverter builds for the citations pane and for company,
 * organization and duplicate-entity pages, by feeding hand-built citations and Entity objects and
 * matching fragments of the output. All tests share the process-wide TelbenoConfiguration
 * instance: the pane test sets Adaptation to ZalsaRen, and the DigitalTax test switches it and
 * restores ZalsaRen in a finally block so later tests start from the same setting. Expected image
 * paths are built from Folder, which is read from that configuration when the class is first used.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LN.LMO.Shared.Contracts.Data;
using Telbeno.Lmo.Common;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class HtmlConverterTests
    {
        /// <summary>
        /// Implements ICitation with plain settable properties so each test can set every field of
        /// a citation directly.
        /// </summary>
        private class PaneCitation : ICitation
        {
            public string Id { get; set; }

            public string Display { get; set; }

            public string GetCitedDocsFullText { get; set; }

            public string CiteUrl { get; set; }

            public string Link { get; set; }

            public int Start { get; set; }

            public IList<SignalListData> MultiSignalList { get; set; }
        }

        /// <summary>
        /// Read once when the class initializes; expected image sources are built by plain
        /// concatenation, e.g. Folder + "Images\\warning.png".
        /// </summary>
        private static readonly string Folder = TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath;

        /// <summary>
        /// Builds two citations: c1 has a display text and two signals, Neutral first and Warning
        /// second; c2 has a short display but a full text with angle brackets, which the pane test
        /// expects to be the encoded link text.
        /// </summary>
        private static PaneCitation[] Citations()
        {
            return new[]
            {
                new PaneCitation
                {
                    Id = "c1", Display = "Smith & Jones, 1 F.3d 2", CiteUrl = "https://localhost/c1", Start = 10,
                    MultiSignalList = new List<SignalListData>
                    {
                        new SignalListData { ShepardsSignal = "Neutral", ShepardSignalReportUrl = "https://localhost/report/neutral" },
                        new SignalListData { ShepardsSignal = "Warning", ShepardSignalReportUrl = "https://localhost/report/c1" },
                    },
                },
                new PaneCitation { Id = "c2", Display = "short", GetCitedDocsFullText = "Doe v. <Roe>, 3 U.S. 4", CiteUrl = "https://localhost/c2", Start = 40 },
            };
        }

        [Fact]
        public void CitationsPaneHasAnItemPerCitationWithItsSignals()
        {
            TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = TelbenoAdaptation.ZalsaRen;
            var citations = Citations();

            // With 2 as the argument after the citations, the expected ids end in 21 and 22 for
            // the first and second citation; the 7 shows up as data-signal='7'; passing
            // citations[1] last gives that item the class 'selectedcite' instead of 'cite'.
            var html = HtmlConverter.ConvertCitationsToHtml(citations, 2, 7, 0, 1, 0, false, citations[1]);

            // The configured header and footer wrap the whole pane.
            Assert.StartsWith(TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("HeaderHTML"), html);
            Assert.EndsWith(TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("FooterHTML"), html);
            // The first item's fragment is a checkbox, an anchor with an empty image, one link for
            // the Warning signal's report with the warning image under Folder, and then the
            // citation link.
            Assert.Contains("<div class='cite' id='item21'><input type='checkbox' id='checkBox21'/><a ><img src=''/></a><a href='https://localhost/report/c1'><img src='" + Folder + "Images\\warning.png'/></a><a href='https://localhost/c1'", html);
            Assert.Contains(">Smith &amp; Jones, 1 F.3d 2</a>", html);
            Assert.Contains("data-signal='7'", html);
            Assert.Contains("<div class='selectedcite' id='item22'><input type='checkbox' id='checkBox22'/><a ><img src=''/></a><a href='https://localhost/c2' id='cite22'", html);
            Assert.Contains(">Doe v. &lt;Roe&gt;, 3 U.S. 4</a>", html);
            // The Neutral signal's report URL contains "neutral", so this shows that the Neutral
            // entry produced no link or image in the pane.
            Assert.DoesNotContain("neutral", html);
            // Exactly one div per citation, so signals and the selected state add no div of their
            // own.
            Assert.Equal(2, Regex.Matches(html, "<div class=").Count);
            // A null citation list gives an empty string, with no header or footer either.
            Assert.Equal(string.Empty, HtmlConverter.ConvertCitationsToHtml(null, 0, 0, 0, 0, 0, false, null));
        }

        [Fact]
        public void DigitalTaxStillFormatsTheItems()
        {
            TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = TelbenoAdaptation.DigitalTax;
            // Adaptation lives on the shared configuration instance, so the finally block puts
            // back ZalsaRen even if an assertion fails.
            try
            {
                var html = HtmlConverter.ConvertCitationsToHtml(Citations(), 0, 1, 0, 1, 0, true, null);

                // With 0 in place of the 2, the second citation's link id is 'cite2'.
                Assert.Contains("id='cite2'", html);
            }
            finally
            {
                TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = TelbenoAdaptation.ZalsaRen;
            }
        }

        [Fact]
        public void CompanyAndOrganizationShowEveryFieldEncoded()
        {
            var company = new Entity
            {
                DisplayName = "A & B Pty Ltd", ACN = "001", ABN = "002", StateRegistrationNumber = "003", PreviousStateOfRegistration = "NSW",
                DateOfRegistration = "2001-01-01", RenewalDate = "2030-01-01", FormerNames = "<A B>", Status = "Registered", EntityType = "Company",
            };
            var organization = new Entity
            {
                Display = "C & D", BusinessNameStatus = "Active", DateOfRegistration = "2002-02-02", RenewalDate = "2031-02-02",
                DateOfCancellation = "none", FormerStateNumber = "F-9", PreviousStateOfRegistration = "VIC",
            };

            var companyHtml = HtmlConverter.ConvertCompanyToHtml(company);
            var organizationHtml = HtmlConverter.ConvertOrganizationToHtml(organization);

            // Each expected value is wrapped in td tags; "<A B>" is expected as "&lt;A B&gt;", and
            // the last entry checks the company image.
            foreach (var field in new[] { "A &amp; B Pty Ltd", "001", "002", "003", "NSW", "2001-01-01", "2030-01-01", "&lt;A B&gt;", "Registered", "Company", Folder + "\\image.png" })
            {
                // The image appears as an img tag and not in a cell, so the Replace turns "<img
                // src='...\image.png'/>" into "<td>...\image.png</td>"; the last field then
                // matches only if that img tag was in the HTML.
                Assert.Contains("<td>" + field + "</td>", companyHtml.Replace("<img src='" + Folder + "\\image.png'/>", "<td>" + Folder + "\\image.png</td>"));
            }
            foreach (var field in new[] { "C &amp; D", "Active", "2002-02-02", "2031-02-02", "none", "F-9", "VIC" })
            {
                Assert.Contains("<td>" + field + "</td>", organizationHtml);
            }
            // The organization page starts with the PACCompanyHeaderHTML configuration value.
            Assert.StartsWith(TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("PACCompanyHeaderHTML"), organizationHtml);
        }

        [Fact]
        public void DuplicatesGetOneEntryEachInsideTheShippedPage()
        {
            // Each field holds comma-separated values, one per company; Status has a single value,
            // and the test makes no check on the second company's status.
            var companies = new Entity
            {
                DisplayName = "First Co,Second Co", ACN = "1,2", ABN = "3,4", StateRegistrationNumber = "5,6", PreviousStateOfRegistration = "NSW,QLD",
                DateOfRegistration = "d1,d2", RenewalDate = "r1,r2", FormerNames = "f1,f2", Status = "s1",
            };
            // Display has one value but ABN has three, and the test expects three entries named
            // "Trading Name", so here the entry count follows ABN; "Cancelled" is the second
            // status value.
            var organizations = new Entity { Display = "Trading Name", ABN = "11,22,33", BusinessNameStatus = "Active,Cancelled" };
            // Three URLs, but only two types and two dates: the expected rows are numbered "2."
            // and "3.", and row 3 gets empty type and date cells where those lists run out.
            var nz = new Entity { Display = "Kiwi & Co", CompanyURL = "https://localhost/nz/1,https://localhost/nz/2,https://localhost/nz/3", CompanyType = "Registered,Removed", CompanyDate = "2010,2012" };

            var companyHtml = HtmlConverter.ConvertAUDuplicateCompanyToHtml(companies);
            var organizationHtml = HtmlConverter.ConvertAUDuplicateOrganizationsToHtml(organizations);
            var nzHtml = HtmlConverter.ConvertNZCompanyToHtml(nz);

            Assert.Contains("<li>First Co<ul>", companyHtml);
            Assert.Contains("<li>Second Co<ul>", companyHtml);
            Assert.Contains("<td>QLD</td>", companyHtml);
            // One horizontal rule for each of the two companies.
            Assert.Equal(2, Regex.Matches(companyHtml, "<hr/>").Count);
            Assert.Equal(3, Regex.Matches(organizationHtml, "<li>Trading Name<ul>").Count);
            Assert.Contains("<td>Cancelled</td>", organizationHtml);
            Assert.Contains("<td>2.</td><td><a target=\"_blank\" href=\"https://localhost/nz/2\">Kiwi &amp; Co</a></td><td>Removed</td><td>2012</td>", nzHtml);
            Assert.Contains("<td>3.</td><td><a target=\"_blank\" href=\"https://localhost/nz/3\">Kiwi &amp; Co</a></td><td></td><td></td></tr>", nzHtml);
            // Every page, including an NZ entity with no URLs at all, is a full HTML document
            // whose "<REPLACEBODY/>" placeholder has been replaced.
            foreach (var html in new[] { companyHtml, organizationHtml, nzHtml, HtmlConverter.ConvertNZCompanyToHtml(new Entity { Display = "No links" }) })
            {
                Assert.StartsWith("<!DOCTYPE html>", html);
                Assert.DoesNotContain("<REPLACEBODY/>", html);
            }
        }
    }
}
