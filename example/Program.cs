/*
 * Prints the add-in's preferences and configuration, then feeds sample data to three
 * helper-library jobs and prints what each returns. Two PaneCitation objects become citations-pane
 * HTML. A Citation built from CiteMap is updated with that same string, asked for suggestions for
 * two pages, and its full cite, first suggestion and status color are printed. A message box runs
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dakota.Common;
using LN.LMO.Shared.Contracts.Data;
using Telbeno.Lmo.Common;
using Telbeno.Lmo.Helper;

namespace Example
{
    /// <summary>
    /// Does the add-in's part for a few jobs of the helper library and prints what they give.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Each field is one tagged element. The pin page here is 460, so the pages later passed to
        /// GenerateSuggestions differ from it.
        /// </summary>
        private const string CiteMap =
            "<citation._original_string>Smith v. Jones, 123 F.3d 456, 460 (2d Cir. 1999)</citation._original_string>" +
            "<citation.full_string>Smith v. Jones, 123 F.3d 456, 460 (2d Cir. 1999)</citation.full_string>" +
            "<citation.Reporter>123 F.3d 456</citation.Reporter>" +
            "<citation.Reporter.FirstPage>456</citation.Reporter.FirstPage>" +
            "<citation.Reporter.__PinPages.First>460</citation.Reporter.__PinPages.First>";

        /// <summary>
        /// The message box shown at the end is Windows UI, which needs the single-threaded
        /// apartment this attribute sets.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var preferences = Preferences.Current;
            Console.WriteLine("Adaptation: " + TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation);
            Console.WriteLine("Default jurisdiction: " + preferences.DefaultJurisdiction.JurisdictionTitle);
            Console.WriteLine("Citation format with signal: " + preferences.IsCcfShepSignal);
            Console.WriteLine("Background features: " + string.Join(", ", preferences.BackgroundFeatures.Select(feature => feature.Value)));

            var citations = new[]
            {
                new PaneCitation("1", "Smith v. Jones, 123 F.3d 456", 10, "Positive"),
                new PaneCitation("2", "Doe v. Roe, 45 U.S. 67", 80, null),
            };
            // One citation has signal data and the other has a null list, so the pane gets both
            // cases. The first citation is also passed as the final argument.
            Console.WriteLine("Citations pane: " + HtmlConverter.ConvertCitationsToHtml(citations, 0, 1, 0, 1, 0, false, citations[0]));

            var citation = new Citation("cite1", CiteMap, "browser", null);
            citation.UpdateCite(CiteMap);
            citation.GenerateSuggestions(461, 462);
            // FirstOrDefault yields the default value when no suggestion was made, so this line
            // still prints in that case.
            Console.WriteLine("Pin page check: " + citation.getFullCite() + " -> " + citation.suggestedCites.FirstOrDefault() + " (" + citation.statusColor + ")");

            Console.WriteLine("Choice: " + CustomMessageBox.Show("Continue with the whole document?", "Example", CustomMessageButtons.OkCancel, CustomMessageIcons.Information));
        }

        private class PaneCitation : ICitation
        {
            public PaneCitation(string id, string display, int start, string signal)
            {
                Id = id;
                Display = display;
                Start = start;
                CiteUrl = "https://localhost/cite/" + id;
                // A null signal leaves MultiSignalList null rather than empty. Otherwise the list
                // holds one entry whose report URL is built under CiteUrl.
                MultiSignalList = signal == null ? null : new List<SignalListData> { new SignalListData { ShepardsSignal = signal, ShepardSignalReportUrl = CiteUrl + "/report" } };
            }

            public string Id { get; private set; }

            public string Display { get; private set; }

            /// <summary>
            /// Always null, so these sample citations carry no cited-document text.
            /// </summary>
            public string GetCitedDocsFullText { get { return null; } }

            public string CiteUrl { get; private set; }

            public string Link { get { return CiteUrl; } }

            public int Start { get; private set; }

            public IList<SignalListData> MultiSignalList { get; private set; }
        }
    }
}
