using Microsoft.Office.Interop.Word;

namespace Dakota.Common
{
    public partial class Quotation
    {
        /// <summary>
        /// Selects a range of the document and scrolls the active window to it.
        /// </summary>
        /// <param name="application">The word processor.</param>
        /// <param name="range">The range.</param>
        public static void ScrollWordToRange(Application application, Range range)
        {
            range.Select();
            application.ActiveWindow.ScrollIntoView(range, true);
        }
    }
}
