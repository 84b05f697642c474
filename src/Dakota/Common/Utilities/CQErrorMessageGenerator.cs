using Dakota.Common.Data;

namespace Dakota.Common.Utilities
{
    /// <summary>
    /// Makes the messages shown in place of a quote's case text.
    /// </summary>
    public class CQErrorMessageGenerator
    {
        private static readonly CQErrorMessageGenerator Instance = new CQErrorMessageGenerator();

        private CQErrorMessageGenerator()
        {
        }

        public static CQErrorMessageGenerator GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Gets the message for an error of a quote of a citation.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="fullCite">The full citation of the quote.</param>
        /// <returns>The message.</returns>
        public string getDocumentFindingErrorsMessage(CheckQuotesStructs.DocumentFindingErrors error, string fullCite)
        {
            switch (error)
            {
                case CheckQuotesStructs.DocumentFindingErrors.QuoteIgnored:
                    return "This quote is ignored and is not checked against " + fullCite + ".";
                default:
                    return "This quote could not be checked against " + fullCite + ".";
            }
        }
    }
}
