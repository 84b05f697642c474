using Telbeno.Lmo.ExceptionHandler;
using Telbeno.Lmo.Logger;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Automation;
using Microsoft.Office.Interop.Word;
using SHDocVw;
using mshtml;
using stdole;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Button layout choices for the helper's custom message box.
    /// </summary>
    public enum CustomMessageButtons
    {
        ContinueCancel,
        GcdRangeContinueCancel,
    };

    public enum CustomMessageIcons
    {
        Warning,
        Information,
        None
    };

    /// <summary>
    /// NotSet stands for no choice having been made.
    /// </summary>
    public enum CustomMessageReturn
    {
        Continue,
        Cancel,
        NotSet,
    };
}
