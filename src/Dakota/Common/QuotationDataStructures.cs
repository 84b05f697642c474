using System;
using Telbeno.Lmo.Logger;
using System.Collections.Generic;


using Dakota.Common.Data;
using System.Runtime.Serialization;

namespace Dakota.Common
{
    using Microsoft.Office.Interop.Word;
    using Dakota.Common.Utilities;
    using System.Text.RegularExpressions;

    [DataContract]
    public partial class Quotation
    {
        #region Color Coding Section

        [DataMember]
        public CheckQuotesStructs.ColorCodingsForQuote CCForQuote;

        [DataMember]
        public int levCost = 0;
        #endregion

        #region Quote Text Section

        //Represents the text in the Word Document that is the quote.
        [DataMember]
        public string userQuote;

        //The text from the original case - aka "the answer"
        [DataMember]
        public string caseTextForQuote;

        //The text from the original case that matches the quote from the original doc. 
        //Generally this should match caseTextForQuote, unless we have made a "educated' guess.
        [DataMember]
        public string suggestedQuote;

        //full text of the case
        [DataMember]
        public string fullCaseText;

        // mapping from the case's pages to sequential numbers);
        public Dictionary<int, int> pageMap;

        // mapping from the case's paragraphs to sequential numbers);
        public Dictionary<int, int> paraMap;

        public string dataProvider;
        #endregion

        public bool ForwardSearchDuplicate = false;

        #region Contructors and such
        public Quotation()
        {
        }

        // used when it happens in the word add-in
        public Quotation(string qText, Microsoft.Office.Interop.Word.Range qRange, Citation cite, Citation alternativeCite)
        {
            this.userQuote = qText;

            this.caseTextForQuote = "";
            this.suggestedQuote = "";
            this.fullCaseText = "";
            this.quoteRange = qRange;

            this.dataProvider = "";
            this.cite = cite;
            this.alternativeCite = alternativeCite;

            this.quoteType = QuoteTypeEnum.NoQuote;

            // Maximum cost marks that no comparison has run yet.
            levCost = int.MaxValue;
            CCForQuote = new CheckQuotesStructs.ColorCodingsForQuote(new List<LevStructs.ColorCodedResult>(),
                                                                    new List<LevStructs.ColorCodedResult>(),
                                                                    new List<LevStructs.ColorCodedResult>());
        }

        #endregion

        #region ManagedQuote Section

        public bool isManaged { get; set; }

        #endregion

        #region Citation

        [DataMember]
        public Citation cite;

        [DataMember]
        public Citation alternativeCite;
        #endregion

        #region Quote Type Section

        [DataContract(Name = "QuoteType")]
        public enum QuoteTypeEnum
        {
            [EnumMember]
            BlockQuote,
            [EnumMember]
            NoQuote,
            [EnumMember]
            PhraseQuote,
            [EnumMember]
            SentenceQuote,
        }

        /// <summary>
        /// Drops the quote from checking. The ignored-quote message goes into both fullCaseText and
        /// suggestedQuote, and all colour lists are emptied. cite must be non-null.
        /// </summary>
        public void MarkQuoteAsShouldBeIgnored()
        {
            quoteType = QuoteTypeEnum.NoQuote;
            this.fullCaseText = CQErrorMessageGenerator.GetInstance().getDocumentFindingErrorsMessage(CheckQuotesStructs.DocumentFindingErrors.QuoteIgnored, this.cite.getFullCite());
            this.suggestedQuote = fullCaseText;

            this.CCForQuote = new CheckQuotesStructs.ColorCodingsForQuote(new List<LevStructs.ColorCodedResult>(), 
                                                                       new List<LevStructs.ColorCodedResult>(), 
                                                                       new List<LevStructs.ColorCodedResult>());
        }
        [DataMember]
        public QuoteTypeEnum quoteType;

        public bool QuotationIsToBeIgnored() { return (quoteType == QuoteTypeEnum.NoQuote); }

        #endregion

        public Microsoft.Office.Interop.Word.Range quoteRange;

        #region Quote preparation around the Levenshtein comparison

        /// <summary>
        /// Strips what the comparison should not see and records it for
        /// doPostLevenshteinWorkOnQuote to put back. Block quotes lose one surrounding pair of
        /// double quotes. Phrase quotes lose the trailing run of periods, commas and whitespace.
        /// </summary>
        public void doPreLevenshteinWorkOnQuote()
        {
            try
            {
                modifiedUserQuote = userQuote;
                lastCharsOfQuote = null;
                periodCount = 0;
                switch (quoteType)
                {
                    case QuoteTypeEnum.BlockQuote:
                        {
                            // Only strips when both ends are double quotes, and not from a quote
                            // of a single double-quote character.
                            if (modifiedUserQuote.Length > 1 && modifiedUserQuote.LastCharacter().is_double_quote() &&
                                modifiedUserQuote[0].is_double_quote())
                            {
                                modifiedUserQuote = modifiedUserQuote.Substring(1, modifiedUserQuote.Length - 2);
                            }
                            break;
                        }
                    case QuoteTypeEnum.PhraseQuote:
                        {
                            // Only a trailing comma or period starts the trim. Other endings leave
                            // modifiedUserQuote equal to userQuote.
                            if (modifiedUserQuote.TrimEnd().EndsWith(",") || modifiedUserQuote.TrimEnd().EndsWith("."))
                            {
                                modifiedUserQuote = modifiedUserQuote.TrimEnd();

                                //saving last char
                                lastCharsOfQuote = modifiedUserQuote[modifiedUserQuote.Length - 1].ToString();
                                //Trimming last char from string
                                modifiedUserQuote = modifiedUserQuote.Substring(0, modifiedUserQuote.Length - 1);

                                //This loop is meant to support both;
                                // string ending in: ,.,.
                                // string ending in: ,. ,.
                                // S loops downwards from the end of the string to find '.' or whitespace.
                                // It stops when it finds a period to make a shortened string.
                                int iPeriodPos = modifiedUserQuote.Length - 1;
                                // Walks back over periods and whitespace and prepends each one to
                                // lastCharsOfQuote. For "law. ." it gives modifiedUserQuote "law",
                                // lastCharsOfQuote ". ." and periodCount 1, because the final
                                // period was already moved out before the loop.
                                for (; 0 <= iPeriodPos; iPeriodPos--)
                                    if (('.' == modifiedUserQuote[iPeriodPos]) || char.IsWhiteSpace(modifiedUserQuote[iPeriodPos]))
                                    {
                                        if ('.' == modifiedUserQuote[iPeriodPos])
                                        {
                                            ++periodCount;
                                        }

                                        lastCharsOfQuote = modifiedUserQuote[iPeriodPos] + lastCharsOfQuote;
                                    }
                                    else
                                        break;

                                //Shadows input userQuote, remove the trailing punctuation.
                                //only trim when the walk moved periods or whitespace into lastCharsOfQuote
                                if (iPeriodPos < modifiedUserQuote.Length - 1)
                                {
                                    modifiedUserQuote = modifiedUserQuote.Substring(0, iPeriodPos + 1);
                                }

                                // At this point in the code, we will have a
                                // trimmed string and a string with additional characters.
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Must run after doPreLevenshteinWorkOnQuote on the same object and with the same
        /// quoteType. It restores the stripped characters into suggestedQuote and into the colour
        /// lists.
        /// </summary>
        public void doPostLevenshteinWorkOnQuote(ref CheckQuotesStructs.ColorCodingsForQuote ccfq)
        {
            try
            {
                switch (quoteType)
                {
                    case QuoteTypeEnum.BlockQuote:
                        {
                            // A differing modifiedUserQuote means the surrounding quote marks were
                            // stripped. They are re-added green at both ends of the user and
                            // suggestion lists, and around suggestedQuote.
                            if (modifiedUserQuote != userQuote)
                            {
                                ccfq.ccrSuggest.Insert(0, new LevStructs.ColorCodedResult(userQuote[0].ToString(), LevStructs.ColorEnum.GREEN));
                                ccfq.ccrUser.Insert(0, new LevStructs.ColorCodedResult(userQuote[0].ToString(), LevStructs.ColorEnum.GREEN));
                                ccfq.ccrSuggest.Add(new LevStructs.ColorCodedResult(userQuote.LastCharacter().ToString(), LevStructs.ColorEnum.GREEN));
                                ccfq.ccrUser.Add(new LevStructs.ColorCodedResult(userQuote.LastCharacter().ToString(), LevStructs.ColorEnum.GREEN));

                                suggestedQuote = userQuote[0] + suggestedQuote + userQuote.LastCharacter();
                            }
                            break;
                        }
                    case QuoteTypeEnum.PhraseQuote:
                        {
                            if (!String.IsNullOrEmpty(lastCharsOfQuote))
                            {
                                //Check bad Number of commas and periods.
                                //If both period/commas are present and not combinded...then highlight
                                //some characters red.
                                if (2 <= lastCharsOfQuote.getCountOfCharsInString(new[] { ',', '.' }, CheckQuotesStructs.IgnoreRulesForChars.SingleQuote))
                                {
                                    // With three or more counted periods, the final character is
                                    // appended to suggestedQuote. Otherwise it only shows up red
                                    // in the colour lists, and the whole user tail is shown
                                    // yellow.
                                    if (3 <= periodCount)
                                    {
                                        suggestedQuote += lastCharsOfQuote[lastCharsOfQuote.Length - 1];
                                    }

                                    ccfq.ccrSuggest.Add(new LevStructs.ColorCodedResult(lastCharsOfQuote[lastCharsOfQuote.Length - 1].ToString(),
                                                                        LevStructs.ColorEnum.RED));

                                    ccfq.ccrCaseText.Add(new LevStructs.ColorCodedResult(lastCharsOfQuote[lastCharsOfQuote.Length - 1].ToString(),
                                                                        LevStructs.ColorEnum.RED));
   
                                    ccfq.ccrUser.Add(new LevStructs.ColorCodedResult(lastCharsOfQuote,
                                                                        LevStructs.ColorEnum.YELLOW));
                                }
                                else
                                {
                                    suggestedQuote +=  lastCharsOfQuote;
                                    ccfq.ccrSuggest.Add(new LevStructs.ColorCodedResult(lastCharsOfQuote, LevStructs.ColorEnum.GREEN));
                                    ccfq.ccrUser.Add(new LevStructs.ColorCodedResult(lastCharsOfQuote,
                                                                       LevStructs.ColorEnum.GREEN));
                                }

                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Returns true when the quote does not match the suggestion once all whitespace is
        /// removed. It also returns true when a suggestion is missing, except for a user quote of
        /// at most one character.
        /// </summary>
        public bool isInvalidQuoteByComparison(bool ignoreSimpleDiffs)
        {
            try
            {
                if (this.suggestedQuote == null || ((this.suggestedQuote == "") && (this.userQuote.Length > 1)))
                {
                    return true; // we know this because there is work in the caseTextForQuote we didn't get back after comparison
                }
                int iUserQuotePos;
                int iSuggestQuotePos;
                // remove all whitespace
                string strUserToCompare = Regex.Replace(userQuote, @"\s", "");
                string strSuggestToCompare = Regex.Replace(this.suggestedQuote, @"\s", "");

                bool invalidChars = false;
                for (iUserQuotePos = 0, iSuggestQuotePos = 0; 
                     iUserQuotePos < strUserToCompare.Length && iSuggestQuotePos < strSuggestToCompare.Length && 
                         (false == invalidChars);
                     iUserQuotePos++, iSuggestQuotePos++)
                {
                    if (strUserToCompare[iUserQuotePos] != strSuggestToCompare[iSuggestQuotePos])
                    {
                        if (ignoreSimpleDiffs == true)
                        {
                            // With ignoreSimpleDiffs set, a mismatch where both characters are
                            // single quotes is tolerated. Any other mismatch stops the loop.
                            if(strUserToCompare[iUserQuotePos].is_single_quote() &&
                                strSuggestToCompare[iSuggestQuotePos].is_single_quote())
                            {
                                invalidChars = false;
                            }
                            else
                            {
                                invalidChars = true;
                            }
                        }
                        else
                        {
                            invalidChars = true;
                        }
                    }
                }
                // The lengths are checked only when no mismatch was found in the shared prefix.
                // This catches one string being a prefix of the other.
                if ((invalidChars == false) && strUserToCompare.Length != strSuggestToCompare.Length)
                {
                    return true;
                }
                return invalidChars;
            }
            catch (Exception)
            {
                throw;
            }
        }

        [DataMember]
        private string modifiedUserQuote;

        [DataMember]
        private string lastCharsOfQuote;

        [DataMember]
        private int periodCount = 0;

        /// <summary>
        /// Falls back to the raw quote when preparation has not run or stripped everything.
        /// </summary>
        public string getPreparedUserQuote()
        {
            if (true == String.IsNullOrEmpty(modifiedUserQuote))
            {
                return userQuote;
            }
            return modifiedUserQuote;
        }

        /// <summary>
        /// CCForQuote must already hold its three lists. The parameterless constructor does not
        /// create them.
        /// </summary>
        public void ClearCCRLists()
        {
            this.CCForQuote.ccrCaseText.Clear();
            this.CCForQuote.ccrSuggest.Clear();
            this.CCForQuote.ccrUser.Clear();
        }

        /// <summary>
        /// Quotation.fullCaseText is sort of a dual-purpose field.  When the task completes
        /// it is replaced by a full case text citation but until that time it is used to tell
        /// ask CaseFindingTask if timing data should be retrieved from the server.
        /// </summary>
        public void IncludingTimingDataOnRequestInThisQuote()
        {
            // Overwrites any existing fullCaseText. ShouldIncludeTimingInformation later looks for
            // this exact marker.
            this.fullCaseText = "<IncludeTiming/>";
        }

        /// <summary>
        /// Reading the flag also removes the marker from fullCaseText, so a second call returns
        /// false.
        /// </summary>
        public bool ShouldIncludeTimingInformation()
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(fullCaseText))
            {
                ret = fullCaseText.Contains("<IncludeTiming/>");
                fullCaseText = fullCaseText.Replace("<IncludeTiming/>", "");
            }

            return ret;
        }

        /// <summary>
        /// UIPathSearch extract the citation from the word document before requesting a quote
        /// check.  When it returns with a quote from the server it will call this method
        /// to manage that quote and copy over any citation information from QuoteFromServer.
        /// </summary>
        public void MergeWithQuotationFromServer(Quotation QuoteFromServer)
        {
            // The server copy replaces the quote and colour data. Only listed fields of cite are
            // copied, so this.cite must be non-null, and any other cite fields keep their local
            // values.
            this.userQuote = QuoteFromServer.userQuote;
            this.fullCaseText = QuoteFromServer.fullCaseText;
            this.CCForQuote = QuoteFromServer.CCForQuote;
            this.suggestedQuote = QuoteFromServer.suggestedQuote;
            this.caseTextForQuote = QuoteFromServer.caseTextForQuote;
            this.levCost = QuoteFromServer.levCost;
            this.quoteType = QuoteFromServer.quoteType;
            // QuoteFromServer.cite must also be non-null, or this throws partway through the
            // merge.
            this.cite.statusColor = QuoteFromServer.cite.statusColor;
            this.cite.suggestedCites = QuoteFromServer.cite.suggestedCites;
            this.cite.expectedPage = QuoteFromServer.cite.expectedPage;
            this.cite.citationPin = QuoteFromServer.cite.citationPin;
            this.cite.xlink = QuoteFromServer.cite.xlink;
            this.cite.tabName = QuoteFromServer.cite.tabName;
            this.cite.fullCite = QuoteFromServer.cite.fullCite;
            this.cite.expectedPage = QuoteFromServer.cite.expectedPage;
            this.cite.expectedPageIndex = QuoteFromServer.cite.expectedPageIndex;
            this.cite.pinParaSymbol = QuoteFromServer.cite.pinParaSymbol;
            this.cite.pinnedPara = QuoteFromServer.cite.pinnedPara;
            this.cite.multiPage = QuoteFromServer.cite.multiPage;
            this.cite.originalCite = QuoteFromServer.cite.originalCite;
        }

        public override string ToString()
        {
            try
            {
                // Falls back to the type name if DataContract serialization fails.
                return SharedObjectHelpers.DataContractToString(this);
            }
            catch (Exception)
            {
                return (base.ToString());
            }
        }


        /// <summary>
        /// Removes anything between angle brackets and trims. On failure it logs and returns the
        /// input unchanged.
        /// </summary>
        private string scrubText(string str)
        {
            try
            {
                Regex htmlTagsRegEx = new Regex("<.*?>");
                str = htmlTagsRegEx.Replace(str, "");
                str = str.Trim();
            }
            catch (Exception ex)
            {
                AddInTrace.WriteInfo(ex.Message);
            }
            return str;
        }

        //Handle word-related stuff for quotation.
        public void setWordQuote(Microsoft.Office.Interop.Word.Document oDoc, string text)
        {
            try
            {
                // this used to accept the oRange as a parameter
                // but this is a really bad idea since oRange is
                // a COM object it  would get garbage collected
                // so we changed it to be a field.
                if (oDoc == null || string.IsNullOrEmpty(text))
                {
                    return;
                }

                // quoteRange must have been set, or this throws. The document text is scrubbed,
                // but userQuote keeps the unscrubbed text.
                Microsoft.Office.Interop.Word.Range wordRange = this.quoteRange;
                wordRange.Select();
                wordRange.Text = this.scrubText(text);
                this.userQuote = text;

                //Handles case when stored Levenshtein midway switches what the user has in their doc
                if (text == this.caseTextForQuote.Trim() || text == this.suggestedQuote.Trim())
                {
                    this.suggestedQuote = text;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void showWordQuote(Microsoft.Office.Interop.Word.Document oDoc, bool highlight)
        {
            try
            {
                if (oDoc == null)
                {
                    return;
                }

                // The shading is applied to the current selection rather than to quoteRange
                // directly.
                ScrollWordToRange(oDoc.Application, this.quoteRange);
                if (highlight)
                {
                    oDoc.Application.Selection.Shading.BackgroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorYellow;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
