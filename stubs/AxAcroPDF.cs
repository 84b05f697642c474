// Stand-in for the PDF reader's ActiveX control (AxAcroPDFLib.AxAcroPDF): the reader renders and
// prints PDF files and is not here. The stand-in is a plain control that keeps what it was asked
// (the file, the view, the toolbar and the print requests) so a run can show it.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }

        public string src { get; set; }

        public string LoadedFile { get; private set; }

        public bool ShowToolbar { get; private set; }

        public string ViewMode { get; private set; }

        public int PrintDialogRequests { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool LoadFile(string fileName)
        {
            LoadedFile = fileName;
            return System.IO.File.Exists(fileName);
        }

        public void setShowToolbar(bool on)
        {
            ShowToolbar = on;
        }

        public void setViewScroll(string viewMode, float offset)
        {
            ViewMode = viewMode;
        }

        public void printWithDialog()
        {
            PrintDialogRequests++;
        }
    }
}
