/*
 * Carries a status text and a cancel flag with a progress report; ProgressForm shows its UserState
 * string when a report's state is this type.
 */
namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// State passed with a progress report.
    /// </summary>
    public class ProgressUserState
    {
        public const string PreparingDocument = "Preparing document";
        public const string ProcessingDocument = "Processing document";
        public const string MarkEntites = "Marking document";
        public string UserState { get; set; }
        public bool DisableCancel { get; set; }
    }
}
