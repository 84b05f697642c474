/*
 * Checks Citation against cite maps built as XML fragments. It covers reading the pin page or
 * paragraph from the map's keys, suggesting a corrected citation when the checked pin differs,
 * ranking status colours, turning green again when an edited citation matches a suggestion, and
 * selecting and shading its range in a Document. Most tests build a map with CiteMap and pass it
 * through Checked, which updates the citation from the map and then generates suggestions for the
 * pin given as correct.
 */
using System.Collections.Generic;
using Dakota.Common;
using Dakota.Common.Data;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class CitationTests
    {
        private static string CiteMap(string fullString, params string[] parts)
        {
            // Both the original and the full string elements carry the whole citation text, so the
            // pairs added below only add keys.
            var map = "<citation._original_string>" + fullString + "</citation._original_string><citation.full_string>" + fullString + "</citation.full_string>";
            // Parts come in key, value pairs, and an odd count makes parts[index + 1] run past the
            // end and throw. Values go in unescaped, so they must be valid element text. For
            // example, parts ("Reporter", "1") adds <citation.Reporter>1</citation.Reporter>.
            for (var index = 0; index < parts.Length; index += 2)
            {
                map += "<citation." + parts[index] + ">" + parts[index + 1] + "</citation." + parts[index] + ">";
            }
            return map;
        }

        private static Citation Checked(string citeMap, int correctStart, int correctEnd)
        {
            // The range is null, so these citations have no place in a document. UpdateCite reads
            // the map before GenerateSuggestions compares the pins, which is the order every test
            // here uses.
            var citation = new Citation("cite1", citeMap, "browser", null);
            citation.UpdateCite(citeMap);
            citation.GenerateSuggestions(correctStart, correctEnd);
            return citation;
        }

        [Fact]
        public void WrongPinPageGivesTheCorrectedCitation()
        {
            // The tab name has a curly apostrophe, and the test expects tabName to come back with
            // a straight one.
            var map = CiteMap("Smith v. Jones, 123 F.3d 456, 460 (2d Cir. 1999)", "Reporter", "123 F.3d 456", "Reporter.FirstPage", "456", "Reporter.__PinPages.First", "460",
                "_xlink", "https://localhost/doc/1", "_tab_name", "Smith’s case", "_citation_pin", "460");

            // Pages 461 to 462 differ from the cited 460, so a suggestion is expected; 460 to 460
            // matches and is expected to give none.
            var wrong = Checked(map, 461, 462);
            var right = Checked(map, 460, 460);

            // The end page is shortened to its last two digits, so 461 to 462 is written 461-62.
            Assert.Equal(new[] { "Smith v. Jones, 123 F.3d 456, 461-62 (2d Cir. 1999)" }, wrong.suggestedCites);
            Assert.Equal(LevStructs.ColorEnum.YELLOW, wrong.statusColor);
            Assert.True(wrong.isInvalidCiteBasedOnStatusColor());
            Assert.Equal("https://localhost/doc/1", wrong.xlink);
            Assert.Equal("Smith's case", wrong.tabName);
            Assert.Equal("460", wrong.citationPin);
            // ToString is expected to give JSON in which yellow appears as 2.
            Assert.Contains("\"suggestedCites\":[\"Smith v. Jones, 123 F.3d 456, 461-62 (2d Cir. 1999)\"]", wrong.ToString());
            Assert.Contains("\"statusColor\":2", wrong.ToString());
            Assert.Empty(right.suggestedCites);
            Assert.Equal(LevStructs.ColorEnum.GREEN, right.statusColor);
            Assert.False(right.isInvalidCiteBasedOnStatusColor());
        }

        [Fact]
        public void CitationWithoutPinGetsTheFillerOnlyWhileChecked()
        {
            // The map has no pin key, so only checking against page 458 brings a pin into the
            // suggested text.
            var citation = Checked(CiteMap("Smith v. Jones, 123 F.3d 456 (2d Cir. 1999)", "Reporter", "123 F.3d 456", "Reporter.FirstPage", "456"), 458, 458);

            Assert.False(citation.hasExpectedPage());
            Assert.Equal("Smith v. Jones, 123 F.3d 456 (2d Cir. 1999)", citation.getFullCite());
            // The pin goes after the first page, with a comma, before the parenthetical;
            // getFullCite above still has no pin.
            Assert.Equal(new[] { "Smith v. Jones, 123 F.3d 456, 458 (2d Cir. 1999)" }, citation.suggestedCites);
        }

        [Fact]
        public void DashedRangeIsExpandedAndRewritten()
        {
            // 1234-37 is read as pages 1234 to 1237, so a checked range inside it needs no
            // suggestion.
            var map = CiteMap("Smith v. Jones, 123 F.3d 1234, 1234-37 (2d Cir. 1999)", "Reporter", "123 F.3d 1234", "Reporter.FirstPage", "1234", "Reporter.__PinPages.First", "1234");

            Assert.Empty(Checked(map, 1235, 1236).suggestedCites);
            // 1240-41 keeps two digits of the end page, while 1299-1300 keeps all four because the
            // leading digits of 1300 differ from those of 1299.
            Assert.Equal(new[] { "Smith v. Jones, 123 F.3d 1234, 1240-41 (2d Cir. 1999)" }, Checked(map, 1240, 1241).suggestedCites);
            Assert.Equal(new[] { "Smith v. Jones, 123 F.3d 1234, 1299-1300 (2d Cir. 1999)" }, Checked(map, 1299, 1300).suggestedCites);
            // A one-digit end, 1234-7, is also read as ending at 1237, so 1235 to 1237 falls
            // inside it.
            Assert.Empty(Checked(map.Replace("1234-37", "1234-7"), 1235, 1237).suggestedCites);
        }

        /// <summary>
        /// Each key is expected to give page 460. Only the pin keys mark the citation as
        /// multi-page, and only the paragraph keys set pinnedPara and keep the paragraph symbol.
        /// </summary>
        [Theory]
        [InlineData("Reporter.__PinPages.First", 460, true, false)]
        [InlineData("UnreportedCase.__PinPages.First", 460, true, false)]
        [InlineData("UnreportedCase.Next.__PinPages.First", 460, true, false)]
        [InlineData("Reporter.PubDom.__PinParas.First", 460, true, true)]
        [InlineData("Reporter.__PinParas.First", 460, true, true)]
        [InlineData("FRCite.FirstPage", 460, false, false)]
        public void EachPinKeyOfTheCiteMapGivesTheExpectedPage(string key, int expectedPage, bool multiPage, bool pinnedPara)
        {
            var citation = new Citation("cite1", "", "browser", null);

            // The symbol key is the pin key with .First replaced. For example,
            // Reporter.__PinParas.First gives Reporter.__PinParas.ParaSymbol, and FRCite.FirstPage
            // gives FRCite.ParaSymbolPage; a symbol under a page key is expected to be ignored.
            citation.UpdateCite(CiteMap("Smith v. Jones, 1 Rep. 456, 460 (1999)", key, "460", key.Replace(".First", ".ParaSymbol"), "¶"));

            Assert.Equal(expectedPage, citation.expectedPage);
            Assert.Equal(multiPage, citation.multiPage);
            Assert.Equal(pinnedPara, citation.pinnedPara);
            Assert.Equal(pinnedPara ? "¶" : "", citation.pinParaSymbol);
        }

        [Fact]
        public void FederalRegisterPinWithCommaWinsOverItsFirstPage()
        {
            var citation = new Citation("cite1", "", "browser", null);

            // The pin 1,240 is read without its comma as 1240 and is taken over the first page
            // 1,234.
            citation.UpdateCite(CiteMap("70 Fed. Reg. 1,234, 1,240 (2005)", "FRCite.FirstPage", "1,234", "__PinPagesWithComma.First", "1,240"));

            Assert.Equal(1240, citation.expectedPage);
            Assert.True(citation.multiPage);
        }

        [Fact]
        public void ParagraphPinIsCheckedAfterItsSymbol()
        {
            var map = CiteMap("State v. Doe, 2003-Ohio-2378, ¶ 4", "Reporter", "2003-Ohio-2378", "Reporter.__PinParas.First", "4", "Reporter.__PinParas.ParaSymbol", "¶");

            // The corrected paragraph keeps the symbol and a space before its number, so checking
            // 7 against pin 4 gives ¶ 7.
            Assert.Equal(new[] { "State v. Doe, 2003-Ohio-2378, ¶ 7" }, Checked(map, 7, 7).suggestedCites);
        }

        [Fact]
        public void StatusColoursKeepTheirPriority()
        {
            // A new citation is expected to turn green on NONE. Red then stays, because NONE does
            // not replace it.
            var fresh = new Citation("cite1", "", "browser", null);
            fresh.setStatus(LevStructs.ColorEnum.NONE);
            Assert.Equal(LevStructs.ColorEnum.GREEN, fresh.statusColor);
            fresh.setStatus(LevStructs.ColorEnum.RED);
            fresh.setStatus(LevStructs.ColorEnum.NONE);
            Assert.Equal(LevStructs.ColorEnum.RED, fresh.statusColor);

            // Starting from NONE, red is taken. Green does not replace red, yellow replaces red,
            // and red does not replace yellow, so the ranking runs yellow over red over green over
            // NONE.
            var citation = new Citation("cite1", "", "browser", null) { statusColor = LevStructs.ColorEnum.NONE };
            citation.setStatus(LevStructs.ColorEnum.RED);
            Assert.Equal(LevStructs.ColorEnum.RED, citation.statusColor);

            citation.setStatus(LevStructs.ColorEnum.GREEN);
            Assert.Equal(LevStructs.ColorEnum.RED, citation.statusColor);

            citation.setStatus(LevStructs.ColorEnum.YELLOW);
            citation.setStatus(LevStructs.ColorEnum.RED);
            Assert.Equal(LevStructs.ColorEnum.YELLOW, citation.statusColor);
            // This yellow came from setStatus alone, with no suggestion, and is expected not to
            // count as invalid, unlike the checked citation of the first test.
            Assert.False(citation.isInvalidCiteBasedOnStatusColor());
        }

        [Fact]
        public void EditedCitationMatchingASuggestionTurnsGreenAgain()
        {
            var map = CiteMap("Smith v. Jones, 123 F.3d 456, 460 (2d Cir. 1999)", "Reporter", "123 F.3d 456", "Reporter.FirstPage", "456", "Reporter.__PinPages.First", "460");
            // The edited map carries the pin that the suggestion asked for.
            var fixedMap = map.Replace(", 460 (", ", 461-62 (");
            var document = new Document("See Smith v. Jones, 123 F.3d 456, 461-62 (2d Cir. 1999).");
            var citation = Checked(map, 461, 462);

            // Text that matches no suggestion leaves the citation yellow.
            citation.UpdateCite(map, document.Range(4, 10), "Smith");
            Assert.Equal(LevStructs.ColorEnum.YELLOW, citation.statusColor);

            // The new text equals the suggestion, so the colour goes back to green and
            // originalCite becomes that text.
            citation.UpdateCite(fixedMap, document.Range(4, 54), "Smith v. Jones, 123 F.3d 456, 461-62 (2d Cir. 1999)");
            Assert.Equal(LevStructs.ColorEnum.GREEN, citation.statusColor);
            // 54 minus 4 is 50, so citeRange is the range passed in.
            Assert.Equal(50, citation.citeRange.End - citation.citeRange.Start);
            Assert.Equal("Smith v. Jones, 123 F.3d 456, 461-62 (2d Cir. 1999)", citation.originalCite);
        }

        [Fact]
        public void ShowingTheCitationSelectsAndShadesIt()
        {
            var document = new Document("See Smith v. Jones, 123 F.3d 456.");
            var citation = new Citation("cite1", "", "browser", document.Range(4, 32));

            // Without a document, nothing is selected.
            citation.showWordCite(null, true);
            Assert.Null(document.Application.Selection);

            // Characters 4 to 32 hold Smith v. Jones, 123 F.3d 456; they are expected to be
            // selected and shaded yellow.
            citation.showWordCite(document, true);
            Assert.Equal(4, document.Application.Selection.Start);
            Assert.Equal(32, document.Application.Selection.End);
            Assert.Equal(WdColor.wdColorYellow, document.Application.Selection.Shading.BackgroundPatternColor);
        }
    }
}
