using System.Linq;
using Dakota.Common.Data;

namespace Dakota.Common.Utilities
{
    /// <summary>
    /// Character tests and counts used by the quote check.
    /// </summary>
    public static class TextExtensions
    {
        public static char LastCharacter(this string text)
        {
            return text[text.Length - 1];
        }

        /// <summary>
        /// Straight or curly double quote.
        /// </summary>
        public static bool is_double_quote(this char c)
        {
            return c == '"' || c == '\u201C' || c == '\u201D';
        }

        /// <summary>
        /// Straight or curly single quote.
        /// </summary>
        public static bool is_single_quote(this char c)
        {
            return c == '\'' || c == '\u2018' || c == '\u2019';
        }

        /// <summary>
        /// Counts the characters of a text that are among the given ones.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="chars">The characters to count.</param>
        /// <param name="ignore">SingleQuote leaves single quotes out of the count.</param>
        /// <returns>The count.</returns>
        public static int getCountOfCharsInString(this string text, char[] chars, CheckQuotesStructs.IgnoreRulesForChars ignore)
        {
            return text.Count(c => chars.Contains(c) && !(ignore == CheckQuotesStructs.IgnoreRulesForChars.SingleQuote && c.is_single_quote()));
        }
    }
}
