/*
 * Splits a cite map by regular expression into a dictionary of its citation elements,
 * HTML-decoding each value. extractXLink then reads the link, tab name and pin from that
 * dictionary under fixed keys, case-sensitively, and gives an empty string for any key that is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace DTCommon
{
    /// <summary>
    /// Reads cite maps written as a run of &lt;citation.KEY&gt;value&lt;/citation.KEY&gt; elements.
    /// </summary>
    public class ManagedCiteWorker_Dynamic : ManagedCiteWorker
    {
        private const string XLinkKey = "_xlink";
        private const string TabNameKey = "_tab_name";
        private const string CitationPinKey = "_citation_pin";

        /// <summary>
        /// The backreference makes the closing tag repeat the key; for
        /// &lt;citation._xlink&gt;a&amp;amp;b&lt;/citation._xlink&gt; the key is _xlink and the
        /// stored value is a&amp;b.
        /// </summary>
        private static readonly Regex CiteMapPart = new Regex(@"<citation\.(?<key>[^>]+)>(?<value>.*?)</citation\.\k<key>>", RegexOptions.Singleline);

        public override Dictionary<string, string> decomposeCitrusCite(string citeMap, bool ignoreKeyCase)
        {
            var parts = new Dictionary<string, string>(ignoreKeyCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            // A null map is read as empty, which gives an empty dictionary.
            foreach (Match part in CiteMapPart.Matches(citeMap ?? string.Empty))
            {
                // A repeated key keeps its last value.
                parts[part.Groups["key"].Value] = WebUtility.HtmlDecode(part.Groups["value"].Value);
            }
            return parts;
        }

        public override string extractXLink(string citeMap, ref string tabName, ref string citationPin)
        {
            var parts = decomposeCitrusCite(citeMap, false);
            tabName = ValueOf(parts, TabNameKey);
            citationPin = ValueOf(parts, CitationPinKey);
            return ValueOf(parts, XLinkKey);
        }

        private static string ValueOf(Dictionary<string, string> parts, string key)
        {
            string value;
            return parts.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
