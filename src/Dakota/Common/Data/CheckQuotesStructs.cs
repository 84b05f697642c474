using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dakota.Common.Data
{
    /// <summary>
    /// Types of the quote check.
    /// </summary>
    public static class CheckQuotesStructs
    {
        /// <summary>
        /// The coloured pieces of the case text, the suggestion and the user's quote.
        /// </summary>
        [DataContract]
        public struct ColorCodingsForQuote
        {
            [DataMember]
            public List<LevStructs.ColorCodedResult> ccrCaseText;

            [DataMember]
            public List<LevStructs.ColorCodedResult> ccrSuggest;

            [DataMember]
            public List<LevStructs.ColorCodedResult> ccrUser;

            public ColorCodingsForQuote(List<LevStructs.ColorCodedResult> ccrCaseText, List<LevStructs.ColorCodedResult> ccrSuggest, List<LevStructs.ColorCodedResult> ccrUser)
            {
                this.ccrCaseText = ccrCaseText;
                this.ccrSuggest = ccrSuggest;
                this.ccrUser = ccrUser;
            }
        }

        /// <summary>
        /// Why a quote's case text could not be used.
        /// </summary>
        [DataContract]
        public enum DocumentFindingErrors
        {
            [EnumMember]
            QuoteIgnored,
        }

        /// <summary>
        /// Characters a count leaves out.
        /// </summary>
        [DataContract]
        public enum IgnoreRulesForChars
        {
            [EnumMember]
            SingleQuote,
        }
    }
}
