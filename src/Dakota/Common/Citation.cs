/*
 * Models one citation found in a Word document: its original text, a parsed full citation, the
 * page it is expected to cite, any suggested corrections and a status colour. UpdateCite sends a
 * serialized cite map through managedCiteWorker.decomposeCitrusCite into
 * extractPinPageAndFullCite, which picks the pin page and finds where it sits in the full
 * citation. GenerateSuggestions then compares the pages in the citation with a correct start and
 * end page, and adds rewritten citations that move the status to YELLOW through setStatus. When no
 * pin page exists, FILLER_PAGE is written into fullCite to open a page slot, and getFullCite and
 * addASuggestedCitation strip it out again. The Word Range is held only at run time, while the
 * DataMember fields are serialized and ToString renders them.
 */
using Dakota.Common.Utilities;
using DTCommon;
using Telbeno.Lmo.Logger;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Dakota.Common.Data;

namespace Dakota.Common
{
    [DataContract]
    public class Citation
    {
        /// <summary>
        /// Not a DataMember, so it is left out when the object is serialized. The four-argument
        /// constructor sets it from bmName.
        /// </summary>
        public string CiteID { get; set; }
        [DataMember]
        public string originalCite;
        /// <summary>
        /// addASuggestedCitation inserts the newest suggestion at index 0 and skips duplicates.
        /// </summary>
        [DataMember]
        public List<string> suggestedCites;
        /// <summary>
        /// The four-argument constructor starts this at GREEN. setStatus applies the priority
        /// rules, but UpdateCite writes the field directly.
        /// </summary>
        [DataMember]
        public Dakota.Common.Data.LevStructs.ColorEnum statusColor;
        /// <summary>
        /// 0 means there is no page to check (see dontCheckCitation and hasExpectedPage).
        /// FILLER_PAGE means a placeholder slot was inserted into fullCite.
        /// </summary>
        [DataMember]
        public int expectedPage;
        /// <summary>
        /// Character offset of the expected page in fullCite after parenthesized text has been
        /// removed, or 0 when it was not found.
        /// </summary>
        [DataMember]
        public int expectedPageIndex;
        /// <summary>
        /// Not a DataMember, so it lives only while the document is open.
        /// </summary>
        public Range citeRange;
        /// <summary>
        /// Set only when the cite map gives a paragraph pin. When pinnedPara is true,
        /// getPageRegexString allows this symbol in front of page numbers.
        /// </summary>
        [DataMember] public string pinParaSymbol;
        [DataMember] public bool pinnedPara = false;
        [DataMember] public string xlink;
        [DataMember] public string citationPin;
        /// <summary>
        /// True when the cite map supplied a pin page. A false value lets extractPinPageAndFullCite
        /// insert the filler slot.
        /// </summary>
        [DataMember] public bool multiPage = false;
        [DataMember] public string fullCite;
        [DataMember] public string tabName;
        /// <summary>
        /// Static, so every Citation instance shares this one worker.
        /// </summary>
        public static ManagedCiteWorker managedCiteWorker = new ManagedCiteWorker_Dynamic();
       
        /// <summary>
        /// Sentinel page number. It is written into fullCite when a citation has no pin page and is
        /// removed again before the text is shown or suggested.
        /// </summary>
        private const int FILLER_PAGE = 9999999;

        /// <summary>
        /// Removes the filler whichever side its comma is on. If fullCite is null, Replace throws
        /// and the empty string is returned.
        /// </summary>
        public string getFullCite()
        {
            string output = string.Empty;

            try
            {
                output = fullCite.Replace(", " + FILLER_PAGE, "");
                output = output.Replace(FILLER_PAGE + ", ", "");
            }
            catch(Exception)
            {
                
            }

            return output;
        }

        /// <summary>
        /// Leaves every field at its default, so suggestedCites stays null until it is assigned.
        /// </summary>
        public Citation()
        {
        }

      // to JSON the Citation and the citation range does not need to be serializable it will be stored in the BM 
        public Citation(string bmName, string varValue, string browserID, Range cRange)
        {
            CiteID = bmName;
            xlink = varValue;
            citationPin = string.Empty;
            tabName = string.Empty;
            pinParaSymbol = null;
            pinnedPara = false;
            // Parsed from the tagged varValue, and null when the tag is absent. The three-argument
            // UpdateCite later replaces it with the document text.
            originalCite = extractOriginalCite(varValue); 
            suggestedCites = new List<string>();
            statusColor = Data.LevStructs.ColorEnum.GREEN;
            citeRange = cRange;
        }

        /// <summary>
        /// Returns the first capture, case-insensitively, from the opening tag up to the next
        /// '&lt;'. For "&lt;citation_original_string&gt;5 U.S. 1&lt;" it gives "5 U.S. 1". The dot
        /// in the tag matches any single character.
        /// </summary>
        public string extractOriginalCite(string str)
        {
            Regex pattern = new Regex("<citation._original_string>(.*?)<", RegexOptions.IgnoreCase);
            Match m = pattern.Match(str, 0);

            if(m.Success)
            {
                string oCite = m.Result("$1");

                return oCite;
            }

            return null;
        }

        /// <summary>
        /// Fills fullCite, the expected pin page and that page's offset from one cite map. It first
        /// takes the most specific pin-page key present, then inserts a filler slot when no pin
        /// page exists. Finally it finds the page's position with a regex searched from the right.
        /// </summary>
        private void extractPinPageAndFullCite(string citeMapStr, out int expectedPage, out string fullCite, out int expectedPageIndex)
        {   
            int pageFound = 0;
            
            // This call sits outside the try, so an exception from the worker reaches the caller
            // of UpdateCite.
            Dictionary<string, string> citeMap = managedCiteWorker.decomposeCitrusCite(citeMapStr, false);

            try
            {
                // Without a full_string entry, the document's original text is used as the full
                // citation.
                if(citeMap.ContainsKey("full_string"))
                {
                    fullCite = citeMap["full_string"];
                }
                else
                {
                    fullCite = originalCite;
                }

                // This chain checks for a number of citation formats where a singular 
                // citation will begin on one page and end on another page. We want 
                // to generate a suggested citation in such cases that covers both pages,
                // so we look for the first page referred to by any such citation format.

                if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "Reporter.FirstPage"))
                {
                    // This check runs separately from the chain below, so any pin page found there
                    // overwrites it. A first page on its own leaves multiPage false, so the filler
                    // step still runs.
                    pageFound = System.Convert.ToInt32(citeMap["Reporter.FirstPage"]);
                    multiPage = false;
                }

                if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "Reporter.__PinPages.First"))
                {
                    pageFound = System.Convert.ToInt32(citeMap["Reporter.__PinPages.First"]);
                    multiPage = true;
                }
                else if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "UnreportedCase.__PinPages.First"))
                {
                    pageFound = System.Convert.ToInt32(citeMap["UnreportedCase.__PinPages.First"]);
                    multiPage = true;
                }
                else if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "FRCite.FirstPage"))
                {
                    // Thousands separators are removed before conversion, so "1,234" becomes 1234.
                    // A non-numeric value throws and lands in the catch.
                    pageFound = System.Convert.ToInt32(citeMap["FRCite.FirstPage"].Replace(",", ""));
                    multiPage = false;
                    if (citeMap.ContainsKey("__PinPagesWithComma.First"))
                    {
                        pageFound = System.Convert.ToInt32(citeMap["__PinPagesWithComma.First"].Replace(",", ""));
                        multiPage = true;
                    }
                }
                else if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "Reporter.PubDom.__PinParas.First"))
                {
                    pageFound = System.Convert.ToInt32(citeMap["Reporter.PubDom.__PinParas.First"]);
                    // TryGetValue writes null when the symbol key is missing. The null is turned
                    // into "" further down.
                    citeMap.TryGetValue("Reporter.PubDom.__PinParas.ParaSymbol", out pinParaSymbol);
                    multiPage = true;
                    pinnedPara = true;
                }
                else if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "Reporter.__PinParas.First"))
                {
                    pageFound = System.Convert.ToInt32(citeMap["Reporter.__PinParas.First"]);
                    citeMap.TryGetValue("Reporter.__PinParas.ParaSymbol", out pinParaSymbol);
                    multiPage = true;
                    pinnedPara = true;
                }
                else if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "UnreportedCase.Next.__PinPages.First"))
                {
                    pageFound = System.Convert.ToInt32(citeMap["UnreportedCase.Next.__PinPages.First"]);
                    multiPage = true;
                }
                else
                {
                    multiPage = false;
                }

                // Opens a filler slot when no pin page exists. It goes in front of the next
                // reporter's text, or right after the Reporter or UnreportedCase text. For
                // example, with Reporter "5 U.S. 137" and fullCite "5 U.S. 137 (1803)", the result
                // is "5 U.S. 137, FILLER_PAGE (1803)".
                if(pageFound == 0 || !multiPage)
                {
                    int pageFoundIndex = -1;
                    
                    if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "Reporter.NextReporter"))
                    {
                        pageFoundIndex = fullCite.IndexOf(citeMap["Reporter.NextReporter"].Trim());

                        if (pageFoundIndex > -1)
                        {
                            fullCite = fullCite.Insert(pageFoundIndex, FILLER_PAGE + ", ");
                        }
                    }
                    else if(CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "Reporter"))
                    {
                        pageFoundIndex = fullCite.IndexOf(citeMap["Reporter"].TrimEnd());

                        if(pageFoundIndex > -1)
                        {
                            pageFoundIndex += citeMap["Reporter"].TrimEnd().Length;
                            fullCite = fullCite.Insert(pageFoundIndex, ", " + FILLER_PAGE);
                        }
                    }
                    else if (CiteMapContainsItemAndIsNotNullOrEmpty(citeMap, "UnreportedCase"))
                    {
                        pageFoundIndex = fullCite.IndexOf(citeMap["UnreportedCase"].TrimEnd());

                        if (pageFoundIndex > -1)
                        {
                            pageFoundIndex += citeMap["UnreportedCase"].TrimEnd().Length;
                            fullCite = fullCite.Insert(pageFoundIndex, ", " + FILLER_PAGE);
                        }
                    }
                    
                    // A successful insert overrides any first page found earlier. When no text
                    // matched, pageFound keeps its earlier value, either 0 or the first page.
                    if (pageFoundIndex > -1)
                    {
                        pageFound = FILLER_PAGE;
                    }
                }

                // Normalizes the symbol so the regex below always gets a string, even if it is
                // empty.
                if (!String.IsNullOrEmpty(pinParaSymbol))
                {
                    pinParaSymbol = pinParaSymbol.Trim();
                }
                else
                {
                    pinParaSymbol = "";
                }

                // Merges a comma, whitespace and a second comma into one comma, as can happen next
                // to an inserted filler.
                fullCite = Regex.Replace(fullCite, ",\\s+,", ",");

                expectedPage = pageFound;
                Match expectedMatch;
                // The search runs right to left on the text with parentheticals removed. It finds
                // the last occurrence of the page that has whitespace or '*' before it and
                // whitespace, a comma or a DASH_PACKAGE character after it. For "5 U.S. 137, 140
                // (1803)" and page 140, the search text is "5 U.S. 137, 140 ", so it matches the
                // "140".
                var removedParenthesis = Regex.Replace(fullCite, @"\(.+?\)", "");
                expectedMatch = Regex.Match(removedParenthesis, @"[\s*](" + pinParaSymbol + @"\s*)*(?<expectedpage>" + expectedPage.ToString() + @")[\s,"+PsychConstants.DASH_PACKAGE+"]", RegexOptions.RightToLeft);

                if (expectedMatch.Success)
                {
                    expectedPageIndex = expectedMatch.Groups["expectedpage"].Index;
                }
                else
                {
                    expectedPageIndex = 0;
                }
            }
            catch (Exception e)
            {
                fullCite = originalCite;
                expectedPage = 0;
                expectedPageIndex = 0;
                e.ToString();
            }
        }

        /// <summary>
        /// True only when the key exists and its value is non-empty.
        /// </summary>
        private static bool CiteMapContainsItemAndIsNotNullOrEmpty(Dictionary<string, string> citeMap, string item)
        {
 	        return ((citeMap.ContainsKey(item) && !String.IsNullOrEmpty(citeMap[item])));
        }

        // Colors are marked with priority. A NONE always becomes a GREEN first.
        // A YELLOW is never replaced, and a RED is never lowered to a GREEN.

        public void setStatus(Dakota.Common.Data.LevStructs.ColorEnum color)
        {
            // A NONE request is treated as GREEN before the rules below are applied.
            if(color == Dakota.Common.Data.LevStructs.ColorEnum.NONE)
            {
                color = Dakota.Common.Data.LevStructs.ColorEnum.GREEN;
            }

            // Because UpdateCite writes statusColor directly, it is the only place that can move a
            // YELLOW citation back.
            if(statusColor == Dakota.Common.Data.LevStructs.ColorEnum.YELLOW)
            {
                return;
            }

            // RED can still rise to YELLOW, and any other colour can become RED.
            if (statusColor == Dakota.Common.Data.LevStructs.ColorEnum.RED &&
                color == Dakota.Common.Data.LevStructs.ColorEnum.GREEN)
            {
                return;
            }


            statusColor = color;
        }

        /// <summary>
        /// Scrolls Word to citeRange. When highlight is set, it shades the application's current
        /// selection after that scroll, not citeRange itself.
        /// </summary>
        public void showWordCite(Document oDoc, bool highlight)
        {
            if(oDoc == null)
            {
                return;
            }

            Quotation.ScrollWordToRange(oDoc.Application, citeRange);

            if(highlight)
            {
                oDoc.Application.Selection.Shading.BackgroundPatternColor =
                    Microsoft.Office.Interop.Word.WdColor.wdColorYellow;
            }
        }

        /// <summary>
        /// Re-parses first, because the YELLOW check compares the new fullCite with the stored
        /// suggestions. The suggestions themselves are kept, not cleared.
        /// </summary>
        public void UpdateCite(string varVal, Range cRange, string cText)
        {
            extractPinPageAndFullCite(varVal, out expectedPage, out fullCite, out expectedPageIndex);

            if(statusColor == Data.LevStructs.ColorEnum.YELLOW)
            {
                if(suggestedCitationsIsNullOrEmpty() || suggestedCites.Contains(fullCite))
                {
                    statusColor = Data.LevStructs.ColorEnum.GREEN;
                }
            }

            citeRange = cRange;
            originalCite = cText;
        }

        /// <summary>
        /// Re-parses the citation and refreshes xlink, tabName and citationPin through the worker.
        /// It leaves the status, the range and the original text unchanged.
        /// </summary>
        public void UpdateCite(string citeMapAsString)
        {
            extractPinPageAndFullCite(citeMapAsString, out expectedPage, out fullCite, out expectedPageIndex);

            xlink = Citation.managedCiteWorker.extractXLink(citeMapAsString, ref tabName, ref citationPin);
            // Replaces typographic right single quotes with plain apostrophes in the link and the
            // tab name.
            xlink = xlink.Replace("’", "'");
            tabName = tabName.Replace("’", "'");
        }

        /// <summary>
        /// Builds a sorted set of the pages the citation already cites. If it lacks the correct
        /// start or end page, the cited page run in fullCite is replaced by a page string rebuilt
        /// from the corrected set. For "5 U.S. 137, 140 (1803)" with expected page 140 and correct
        /// pages 141 and 141, the suggestion is "5 U.S. 137, 141 (1803)".
        /// </summary>
        public void GenerateSuggestions(int correct_start_page, int correct_end_page)
        {
            try
            {
                // Page 0 is the "do not check" value set by a failed parse or by
                // dontCheckCitation.
                if(expectedPage == 0)
                {
                    return;
                }

                // pageRegex matches only the expected page. The pattern without a page matches
                // every page-like number, so fullCiteMatches indexes all of them.
                Regex pageRegex = new Regex(getPageRegexString(expectedPage.ToString()));
                SortedSet<int> pagesInFullCite = new SortedSet<int>();

                Match expectedMatch = pageRegex.Match(fullCite,expectedPageIndex);

                MatchCollection fullCiteMatches = Regex.Matches(fullCite, getPageRegexString(null));
                int lastMatch = 0;
                int firstMatch;

                ExtractAndAddPagesToPageSet(pagesInFullCite, expectedMatch, fullCiteMatches, out lastMatch, out  firstMatch);

                // case 2901443 - legacy counsel would decline to flag any 
                // citation with a page number in the laundry (e.g. 2003-Ohio-2378, ¶4)
                // where the page was cited as expected. This is changed for
                // two reasons - one reason is that a new threshold is implemented
                // such that if multiple page numbers appear, and only some of them
                // are incorrect (or simply the "odd one out" such that the first 
                // number corresponds to the number this includes the other in), 
                // the page number will be flagged. This is the second reason -
                // that we wouldn't allow this to be flaggable in the first place.
                // The reason this is the second reason is that this would actually
                // handle that corner case that the aforementioned threshold would
                // introduce - a normal citation to an unreported case, with multiple
                // pin citations, could sneak under the threshold without this next
                // block of code.

                if(expectedPage != FILLER_PAGE)
                {
                    // Also adds the pages found in the original document text, so a page that
                    // appears there counts as cited. Math.Min keeps the start index within
                    // originalCite.
                    int originalLastMatch;
                    int originalFirstMatch;
                    Match fcMatch = pageRegex.Match(originalCite, Math.Min(expectedPageIndex, originalCite.Length));
                    MatchCollection fcMatches =
                        Regex.Matches(originalCite, getPageRegexString(null));
                    ExtractAndAddPagesToPageSet(pagesInFullCite, fcMatch, fcMatches, out originalLastMatch, out originalFirstMatch);
                }
                // Nothing is suggested when both correct pages are already cited. For example, the
                // set {140, 141} with correct pages 140 and 141 returns here.
                if(pagesInFullCite.Contains(correct_start_page) && pagesInFullCite.Contains(correct_end_page))
                {
                    return;
                }

                // Cuts out the span from the first to the last matched page of the run. The
                // rebuilt page string is later inserted at that same index. If there are no
                // matches, the indexing throws and the catch drops the suggestion.
                string delete_subst_frame = fullCite.Remove(fullCiteMatches[firstMatch].Index, ((fullCiteMatches[lastMatch].Index + fullCiteMatches[lastMatch].Length) - fullCiteMatches[firstMatch].Index));

                int lowestPageFound;
                int highestPageFound;

                // A dashed expected cite such as "142-44" removes 142 through 144, so the whole
                // range is replaced as one unit.
                if(extractDashedPageAsNumbers(expectedMatch, out lowestPageFound, out highestPageFound))
                {
                    // is referring to multiple pages and we must remove them and only them as a contiguous unit.
                    for (int iterator = lowestPageFound; iterator <= highestPageFound;  ++iterator )
                    {
                        pagesInFullCite.Remove(iterator);
                    }
                }
                else
                {
                    pagesInFullCite.Remove(expectedPage);
                }

                // Both correct pages are removed before being added back, so each appears only
                // once in the rebuilt string.
                pagesInFullCite.Remove(correct_start_page);
                pagesInFullCite.Remove(correct_end_page);

                // When the start and end are the same page, only that page is added.
                if(correct_start_page == correct_end_page)
                {
                    pagesInFullCite.Add(correct_start_page);
                    addASuggestedCitation(delete_subst_frame.Insert(fullCiteMatches[firstMatch].Index, regenerateSetAsPageString(fullCiteMatches,firstMatch,pagesInFullCite)));
                }
                else
                {
                    if (pagesInFullCite.Contains(correct_start_page) || pagesInFullCite.Contains(correct_end_page ))
                    {
                        if( pagesInFullCite.Add(correct_start_page))
                        {
                            addASuggestedCitation(delete_subst_frame.Insert(fullCiteMatches[firstMatch].Index, regenerateSetAsPageString(fullCiteMatches, firstMatch, pagesInFullCite)));
                            return;
                        }
                        
                        if( pagesInFullCite.Add(correct_end_page))
                        {
                            addASuggestedCitation(delete_subst_frame.Insert(fullCiteMatches[firstMatch].Index, regenerateSetAsPageString(fullCiteMatches, firstMatch, pagesInFullCite)));
                        }
                    }
                    else
                    {
                        // Only the two end pages are added. regenerateSetAsPageString joins them
                        // into a range only when they are consecutive, so 141 and 142 give
                        // "141-42", while 141 and 145 give "141, 145".
                        pagesInFullCite.Add(correct_start_page);
                        pagesInFullCite.Add(correct_end_page);
                        addASuggestedCitation(delete_subst_frame.Insert(fullCiteMatches[firstMatch].Index, regenerateSetAsPageString(fullCiteMatches, firstMatch, pagesInFullCite)));
                    }
                }
            }
            catch(Exception e)
            {
                e.ToString();
            }
        }

        /// <summary>
        /// Finds the page match whose initialpage group starts where expectedMatch matched, then
        /// extends the run over later matches separated only by non-word characters. It adds every
        /// page in the run to pages and returns the first and last indexes. If expectedMatch
        /// failed, both indexes are 0 and nothing is added.
        /// </summary>
        private void ExtractAndAddPagesToPageSet(SortedSet<int> pages, Match expectedMatch, MatchCollection pageMatches, out int lastMatch, out int initial)
        {
            lastMatch = 0;
            if (expectedMatch.Success)
            {
                for (lastMatch = 0; lastMatch < pageMatches.Count; ++lastMatch)
                {
                    // Compares against the initialpage group rather than the match start, because
                    // a match can begin with an asterisk or a paragraph symbol.
                    if (expectedMatch.Index == pageMatches[lastMatch].Groups["initialpage"].Index)
                    {
                        break;
                    }
                }
            }
            else
            {
                lastMatch = 0;
                initial = 0;
                return;
            }
            initial = lastMatch;
            for (; lastMatch + 1 < pageMatches.Count; ++lastMatch)
            {
                // The gap is tested against fullCite. "140, 142-44" stays one run, but in "137,
                // 140 (1803)" the " (" before 1803 ends the run at 140.
                if (!Citation.charsBetweenAreNonWordChars(pageMatches[lastMatch].Index + pageMatches[lastMatch].Length, pageMatches[lastMatch + 1].Index, fullCite))
                {
                    break;
                }
            }
            // For a run of two or more pages, the code skips whitespace after the last page and
            // inspects the next character. If it is not punctuation and not the final character,
            // that page is dropped, so in "140, 142 F." the 142 is excluded.
            if (lastMatch - initial >= 1)
            {
                int inspector = pageMatches[lastMatch].Index + pageMatches[lastMatch].Length;
                for (; inspector < fullCite.Length && Char.IsWhiteSpace(fullCite[inspector]); ++inspector)
                { }
                if (inspector < fullCite.Length - 1 && !char.IsPunctuation(fullCite[inspector]))
                {
                    --lastMatch;
                }
            }
            for (int iterator = initial; iterator <= lastMatch && iterator < pageMatches.Count; ++iterator)
            {
                Match matchFound = pageMatches[iterator];
                int lowestPageFound;
                int highestPageFound;

                // A dashed match adds every page in its range, so "142-44" adds 142, 143 and 144.
                if (extractDashedPageAsNumbers(matchFound, out lowestPageFound, out highestPageFound))
                {
                    // is referring to multiple pages and we must add all of them.
                    for (int internalIterator = lowestPageFound; internalIterator <= highestPageFound; ++internalIterator)
                    {
                        pages.Add(internalIterator);
                    }
                }
                else
                {
                    pages.Add(int.Parse(matchFound.Groups["initialpage"].Value));
                }
            }
        }

        private string regenerateSetAsPageString(MatchCollection oldPages, int initialPageMatch, SortedSet<int> pages)
        {
            /*
             * 1. The set is enumerable in order. To account for vs. v., we need to find a contiguous range of pages that differs by less than 2 and iterate on those, 
             * putting the high and low as a - separated grouping.
             * 2. The first match in the old string might have asterisks.
             */
            string output = "";
            // Copying the SortedSet gives the pages in ascending order.
            int[] set = new int[pages.Count];
            pages.CopyTo(set);
            string asterisk = "";
            if((initialPageMatch > -1) && (initialPageMatch < oldPages.Count) )
            {
                // The first old match's asterisk, if any, is prefixed to every page or range that
                // is written.
                asterisk = oldPages[initialPageMatch].Groups["asterisk"].Value;
            }
            for (int iterator = 0; iterator < set.Length; ++iterator)
            {
                int lowEnd = set[iterator];
                int highEnd = lowEnd;

                // Collapses consecutive pages into one range, so {140, 141, 142, 150} becomes
                // "140-42, 150".
                for (; iterator + 1 < set.Length; ++iterator)
                {
                    if (set[iterator + 1] - set[iterator] != 1)
                    {
                        break;
                    }
                    highEnd = set[iterator + 1];
                }
                if (highEnd != lowEnd)
                {
                    // Only the last two digits of the end of a range are written when the rest
                    // matches the start. 1234 to 1237 becomes "1234-37", the form
                    // extractDashedPageAsNumbers expands again on the next pass; 198 to 203 stays
                    // "198-203".
                    string truncatedHighEnd = (highEnd / 100 == lowEnd / 100) ? Citation.reduceFullPageToDashedPage(highEnd.ToString()) : highEnd.ToString();
                    output += asterisk + lowEnd.ToString() + "-" + truncatedHighEnd + ", ";
                }
                else
                {
                    output += asterisk + lowEnd.ToString() + ", ";
                }
            }
            // Drops the trailing ", " left by the last entry.
            return output.Remove(output.Length - 2, 2);
        }

        /// <summary>
        /// Keeps only the last two characters, so "1237" becomes "37" and "42" stays "42".
        /// </summary>
        private static string reduceFullPageToDashedPage(string endPageString)
        {
            for (; endPageString.Length > 2; endPageString = endPageString.Remove(0, 1))
            { }
            return endPageString;
        }

        /// <summary>
        /// Scans from index initial for the first match whose initialpage equals page, and moves
        /// initial to that index. Returns null when no match has that page.
        /// </summary>
        Match getMatchForThisPage(MatchCollection mc, ref int initial, int page)
        {
            for(var i = initial; i<mc.Count; i++)
            {
                Match current = mc[i];

                if (int.Parse(current.Groups["initialpage"].Value) == page)
                {
                    initial = i;

                    return current;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true with both ends of a dashed match. It returns false, with both ends 0, when
        /// the match has no dashed part, a value does not parse, or anything throws.
        /// </summary>
        bool extractDashedPageAsNumbers(Match match, out int lowEnd, out int highEnd)
        {
            try
            {
                Group matchHighPage = match.Groups["dashedpage"];
                if (! matchHighPage.Success)
                {
                    lowEnd = 0;
                    highEnd = 0;
                    return false;
                }
                string matchLowPage = match.Groups["initialpage"].Value;
                string highEndAsString = matchHighPage.Value;
                // Fills in the digits a short dashed end leaves out, taking them from the start
                // page. For "1234-37", counter starts at 1 and prepends "2" and then "1", which
                // gives 1237; for "1234-7" it starts at 2 and gives 1237 too. The loop stops when
                // the lengths match or the digits run out, so "5-7" stays as 7.
                int counter = matchLowPage.Length - highEndAsString.Length - 1;
                while (highEndAsString.Length < matchLowPage.Length && counter > -1)
                {
                    highEndAsString = matchLowPage[counter--] + highEndAsString;
                }
                if(int.TryParse(matchLowPage, out lowEnd) &&
                    (int.TryParse(highEndAsString, out highEnd)))
                {
                    return true;
                }
                else
                {
                    lowEnd = 0;
                    highEnd = 0;
                    return false;
                }
            }
            catch (Exception e)
            {
                e.ToString();
                lowEnd =0;
                highEnd = 0;
                return false;
            }
        }

        /// <summary>
        /// Empty input and the unchanged fullCite are ignored.
        /// </summary>
        public void addASuggestedCitation(string suggCite)
        {
            if(String.IsNullOrEmpty(suggCite))
            {
                return;
            }

            if(suggCite == fullCite)
            {
                // No reason we should be able to do this, but just in case
                // this shouldn't be considered a suggestion, it's the same string.

                return;
            }

            // Strips a comma-led filler slot so that FILLER_PAGE never reaches a stored
            // suggestion.
            suggCite = Regex.Replace(suggCite, ",\\s+" + FILLER_PAGE.ToString(), "");

	        // A new suggestion goes first in the list and raises the status to YELLOW under
	        // setStatus's rules. A duplicate leaves both the list and the status unchanged.
	        if (!suggestedCites.Contains(suggCite))
	        {
	            suggestedCites.Insert(0, suggCite);
	            setStatus(Data.LevStructs.ColorEnum.YELLOW);
	        }
        }

        /// <summary>
        /// Treats a null list the same as an empty one.
        /// </summary>
        bool suggestedCitationsIsNullOrEmpty()
        {
            if(suggestedCites == null)
            {
                return true;
            }

            if(suggestedCites.Count > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when the pages differ by exactly one, in either order.
        /// </summary>
        bool pages_adjacent( int page1, int page2 )
        {
            return Math.Abs( page2 - page1 ) == 1;
        }

        /// <summary>
        /// Returns false for empty text or out-of-range bounds, including an end at or past the
        /// last index. Otherwise it returns true when the text from indexStart up to indexEnd has
        /// no letter, digit, underscore or parenthesis. So ", " passes, " (" fails, and an empty
        /// span passes.
        /// </summary>
        public static bool charsBetweenAreNonWordChars(int indexStart, int indexEnd, string stringToCheck)
        {
            if (String.IsNullOrEmpty(stringToCheck) || indexStart > indexEnd || indexEnd >= stringToCheck.Length || indexStart < 0)
            {
                return false;
            }
            return !Regex.Match((stringToCheck.Substring(indexStart, indexEnd - indexStart)), @"[\w()]").Success;
        }

        private string getPageRegexString(string initialPage)
        {
            
            // Named groups: an optional asterisk, the page after a word boundary, an optional
            // DASH_PACKAGE character with a dashedpage, and an optional footnote such as "n.3" or
            // "nn.3-4". The footnote can be followed by an "& 5" style part.
            string regexString = @"(?<asterisk>\*?)\b(?<initialpage>PAGEINIT)(?<therest>([" + PsychConstants.DASH_PACKAGE + @"](?<dashedpage>\d+))?";
            regexString+=        @"(?<footnote>\s*n{1,2}\.\d+([" + PsychConstants.DASH_PACKAGE + @"]\d+)?(.+?&\s*\d+([" + PsychConstants.DASH_PACKAGE + @"]\d+)?)?)?)";
            
            // For paragraph pins, any number of repeated symbols, each followed by optional
            // whitespace, may come before the page.
            if(pinnedPara)
            {
                regexString = regexString.Replace("(?<initialpage>PAGEINIT)", "(" + pinParaSymbol + @"\s*)*(?<initialpage>PAGEINIT)");
            }

            // A null argument matches any run of digits; otherwise the given page text is used.
            if (initialPage == null)
            {
                return regexString.Replace("PAGEINIT", @"\d+");
            }
            return regexString.Replace("PAGEINIT", initialPage);
        }

        /// <summary>
        /// A citation counts as invalid only when it is not GREEN and has at least one suggestion.
        /// </summary>
        public bool isInvalidCiteBasedOnStatusColor()
        {
            return ((statusColor != Data.LevStructs.ColorEnum.GREEN) && (!suggestedCitationsIsNullOrEmpty()));
        }

        /// <summary>
        /// Page 0 makes GenerateSuggestions return at once and makes hasExpectedPage return false.
        /// </summary>
        public void dontCheckCitation()
        {
            expectedPage = 0;
        }

        /// <summary>
        /// False both for the "do not check" 0 and for the filler sentinel.
        /// </summary>
        public bool hasExpectedPage()
        {
            return ((expectedPage != 0) && (expectedPage != FILLER_PAGE));
        }

        /// <summary>
        /// If DataContract serialization fails, the default object string is returned instead.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return SharedObjectHelpers.DataContractToString(this);
            }
            catch(Exception)
            {
                return base.ToString();
            }
        }
    }
}
