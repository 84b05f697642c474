namespace DTCommon
{
    /// <summary>
    /// Constants of the citation parser.
    /// </summary>
    public static class PsychConstants
    {
        /// <summary>
        /// The dash characters, for a regular expression character class: hyphen (escaped),
        /// hyphen, non-breaking hyphen, figure dash, en dash, em dash and horizontal bar.
        /// </summary>
        public const string DASH_PACKAGE = "\\-\u2010\u2011\u2012\u2013\u2014\u2015";
    }
}
