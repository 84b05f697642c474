/*
 * Declares three enums naming button sets, icons and return results for custom messages; NotSet
 * gives a return value that is neither Continue nor Cancel.
 */
using Telbeno.Lmo.Logger;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Automation;
using Microsoft.Office.Interop.Word;

namespace Telbeno.Lmo.Helper
{
    public enum CustomMessageButtons
    {
        OkCancel,
        GcdRangeContinueCancel,
    };

    public enum CustomMessageIcons
    {
        Warning,
        Information,
        None
    };

    public enum CustomMessageReturn
    {
        Continue,
        Cancel,
        NotSet,
    };
}
