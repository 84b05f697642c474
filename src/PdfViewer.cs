using System.Windows.Forms;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Window that shows a PDF file in a <see cref="PrintPdfHost"/> and prints it.
    /// </summary>
    public class PdfViewer : Form
    {
        private readonly PrintPdfHost printPdfHost;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfViewer"/> class.
        /// </summary>
        public PdfViewer()
        {
            printPdfHost = new PrintPdfHost { Dock = DockStyle.Fill };
            Controls.Add(printPdfHost);
            Text = "Print";
            Size = new System.Drawing.Size(800, 600);
        }

        /// <summary>
        /// Shows the window and loads the file, which opens the print dialog.
        /// </summary>
        /// <param name="path">The path of the PDF file.</param>
        public void LoadPdfViewer(string path)
        {
            Show();
            printPdfHost.LoadFile(path);
        }
    }
}
