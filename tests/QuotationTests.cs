/*
 * Covers how Quotation prepares a user quote before the Levenshtein comparison and restores it
 * afterwards, how it compares, merges, times and ignores quotes, and how it shows and replaces
 * quoted text in a Word document. Quote builds every quotation around the same citation, so
 * expectations such as the full cite text are shared by all tests. Texts turns a list of
 * color-coded results into one string for a single comparison. In the pre and post tests each test
 * sets suggestedQuote itself between the two calls.
 */
using System.Collections.Generic;
using System.Linq;
using Dakota.Common;
using Dakota.Common.Data;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class QuotationTests
    {
        private static Quotation Quote(string text, Quotation.QuoteTypeEnum type, Range range = null)
        {
            // The fullCite adds ", 5" to the original string, and the ignore test expects it in
            // the full case text.
            var cite = new Citation("cite1", "<citation._original_string>Smith v. Jones, 1 F.3d 2</citation._original_string>", "browser", null) { fullCite = "Smith v. Jones, 1 F.3d 2, 5" };
            return new Quotation(text, range, cite, null) { quoteType = type };
        }

        /// <summary>
        /// Flattens results into "COLOR:text" pieces joined by "|", e.g. GREEN "“" and GREEN "”"
        /// give "GREEN:“|GREEN:”".
        /// </summary>
        private static string Texts(List<LevStructs.ColorCodedResult> results)
        {
            return string.Join("|", results.Select(result => result.color + ":" + result.text));
        }

        [Fact]
        public void BlockQuoteMarksAreLeftOutOfTheComparisonAndPutBack()
        {
            var quote = Quote("“The law is clear”", Quotation.QuoteTypeEnum.BlockQuote);
            // The curly quote marks are stripped before the comparison; the post step puts them
            // back around the suggestion and records each mark as a GREEN entry in both the user
            // and suggestion lists.
            quote.doPreLevenshteinWorkOnQuote();
            Assert.Equal("The law is clear", quote.getPreparedUserQuote());

            quote.suggestedQuote = "The law is clear";
            quote.doPostLevenshteinWorkOnQuote(ref quote.CCForQuote);

            Assert.Equal("“The law is clear”", quote.suggestedQuote);
            Assert.Equal("GREEN:“|GREEN:”", Texts(quote.CCForQuote.ccrUser));
            Assert.Equal("GREEN:“|GREEN:”", Texts(quote.CCForQuote.ccrSuggest));
        }

        [Fact]
        public void PhraseQuoteTrailingPunctuationIsLeftOutAndPutBack()
        {
            var single = Quote("the law is clear.", Quotation.QuoteTypeEnum.PhraseQuote);
            // One trailing period is left out of the comparison and afterwards restored to the
            // suggestion, recorded as GREEN in the user list.
            single.doPreLevenshteinWorkOnQuote();
            Assert.Equal("the law is clear", single.getPreparedUserQuote());
            single.suggestedQuote = "the law is clear";
            single.doPostLevenshteinWorkOnQuote(ref single.CCForQuote);
            Assert.Equal("the law is clear.", single.suggestedQuote);
            Assert.Equal("GREEN:.", Texts(single.CCForQuote.ccrUser));

            // With two trailing periods "the law. ." is cut to "the law", and the punctuation is
            // not restored: the suggestion and case text each get a RED ".", and the user list
            // gets YELLOW ". .".
            var doubled = Quote("the law. .", Quotation.QuoteTypeEnum.PhraseQuote);
            doubled.doPreLevenshteinWorkOnQuote();
            Assert.Equal("the law", doubled.getPreparedUserQuote());
            doubled.suggestedQuote = "the law";
            doubled.doPostLevenshteinWorkOnQuote(ref doubled.CCForQuote);
            Assert.Equal("the law", doubled.suggestedQuote);
            Assert.Equal("RED:.", Texts(doubled.CCForQuote.ccrSuggest));
            Assert.Equal("RED:.", Texts(doubled.CCForQuote.ccrCaseText));
            Assert.Equal("YELLOW:. .", Texts(doubled.CCForQuote.ccrUser));
        }

        [Fact]
        public void QuoteComparisonIgnoresWhitespaceAndOptionallySingleQuotes()
        {
            var quote = Quote("the  court's view", Quotation.QuoteTypeEnum.PhraseQuote);

            // A double space against a newline still compares as equal, so whitespace runs are not
            // a difference.
            quote.suggestedQuote = "the court's\nview";
            Assert.False(quote.isInvalidQuoteByComparison(false));

            quote.suggestedQuote = "the court’s view";
            // A curly apostrophe against a straight one is a difference unless the flag is true;
            // an extra "s" or an empty suggestion is invalid either way.
            Assert.True(quote.isInvalidQuoteByComparison(false));
            Assert.False(quote.isInvalidQuoteByComparison(true));

            quote.suggestedQuote = "the court’s views";
            Assert.True(quote.isInvalidQuoteByComparison(true));

            quote.suggestedQuote = "";
            Assert.True(quote.isInvalidQuoteByComparison(true));
        }

        [Fact]
        public void QuoteFromTheServerIsMergedIntoTheLocalOne()
        {
            var local = Quote("local text", Quotation.QuoteTypeEnum.PhraseQuote);
            var fromServer = Quote("server text", Quotation.QuoteTypeEnum.BlockQuote);
            fromServer.suggestedQuote = "server suggestion";
            fromServer.levCost = 3;
            fromServer.cite.statusColor = LevStructs.ColorEnum.RED;
            fromServer.cite.suggestedCites = new List<string> { "Smith v. Jones, 1 F.3d 2, 6" };
            fromServer.cite.xlink = "https://localhost/doc/2";

            // The merge copies the server's text, suggestion, cost, type and citation fields into
            // the local quote, while the local cite stays a separate object.
            local.MergeWithQuotationFromServer(fromServer);

            Assert.Equal("server text", local.userQuote);
            Assert.Equal("server suggestion", local.suggestedQuote);
            Assert.Equal(3, local.levCost);
            Assert.Equal(Quotation.QuoteTypeEnum.BlockQuote, local.quoteType);
            Assert.NotSame(fromServer.cite, local.cite);
            Assert.Equal(LevStructs.ColorEnum.RED, local.cite.statusColor);
            Assert.Equal("https://localhost/doc/2", local.cite.xlink);
            Assert.Equal(new[] { "Smith v. Jones, 1 F.3d 2, 6" }, local.cite.suggestedCites);
        }

        [Fact]
        public void TimingMarkerIsReadOnce()
        {
            var quote = Quote("text", Quotation.QuoteTypeEnum.PhraseQuote);
            quote.IncludingTimingDataOnRequestInThisQuote();

            // The first call returns true and the second false, so the marker is used up by
            // reading it.
            Assert.True(quote.ShouldIncludeTimingInformation());
            Assert.False(quote.ShouldIncludeTimingInformation());
        }

        [Fact]
        public void IgnoredQuoteNamesItsCitation()
        {
            var quote = Quote("text", Quotation.QuoteTypeEnum.PhraseQuote);
            // Adds a RED entry so the test can show that marking the quote as ignored clears the
            // user list.
            quote.CCForQuote.ccrUser.Add(new LevStructs.ColorCodedResult("text", LevStructs.ColorEnum.RED));

            quote.MarkQuoteAsShouldBeIgnored();

            Assert.True(quote.QuotationIsToBeIgnored());
            // The ignored quote's full case text names the citation's fullCite, and the suggestion
            // is set to that same text.
            Assert.Contains("Smith v. Jones, 1 F.3d 2, 5", quote.fullCaseText);
            Assert.Equal(quote.fullCaseText, quote.suggestedQuote);
            Assert.Empty(quote.CCForQuote.ccrUser);
            Assert.Contains("\"quoteType\":1", quote.ToString());
        }

        [Fact]
        public void QuoteInTheDocumentIsShownAndReplaced()
        {
            var document = new Document("He said <b>the law</b> is clear.");
            // The range 8 to 22 covers "<b>the law</b>": "He said " is 8 characters and the tagged
            // quote 14 more.
            var quote = Quote("<b>the law</b>", Quotation.QuoteTypeEnum.PhraseQuote, document.Range(8, 22));
            quote.caseTextForQuote = "the law";
            quote.suggestedQuote = "the law";

            // With a null document nothing is shown, and an empty replacement leaves the text as
            // it was with no selection.
            quote.showWordQuote(null, true);
            quote.setWordQuote(document, "");
            Assert.Null(document.Application.Selection);
            Assert.Equal("He said <b>the law</b> is clear.", document.Text);

            // The quote is selected from its start at 8 and shaded yellow.
            quote.showWordQuote(document, true);
            Assert.Equal(8, document.Application.Selection.Start);
            Assert.Equal(WdColor.wdColorYellow, document.Application.Selection.Shading.BackgroundPatternColor);

            // The document gets only "the laws", without the tags or the surrounding spaces, while
            // userQuote keeps the raw replacement string and suggestedQuote is unchanged.
            quote.setWordQuote(document, " <i>the laws</i> ");
            Assert.Equal("He said the laws is clear.", document.Text);
            Assert.Equal(" <i>the laws</i> ", quote.userQuote);
            Assert.Equal("the law", quote.suggestedQuote);
        }
    }
}
