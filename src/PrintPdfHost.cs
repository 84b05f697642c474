using System.Windows.Forms;
using AxAcroPDFLib;
using Telbeno.Lmo.Common;
using System.ComponentModel;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Control to open and Print PDF
    /// </summary>
    public class PrintPdfHost : UserControl
    {
        private System.ComponentModel.IContainer components;
        public AxAcroPDF AxAcrobatPdf;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintPdfHost"/> class.
        /// </summary>
        public PrintPdfHost()
        {
            InitializeComponent();
            // Skipped in the designer so the ActiveX control is only driven at run time; Acrobat
            // calls made while designing would need the control to be live.
            if (!DesignMode)
            {
                AxAcrobatPdf.setShowToolbar(true);
            }
        }
        /// <summary>
        /// Loads the PDF file and opens the print dialog.
        /// </summary>
        /// <param name="path">The path of the PDF file.</param>
        public void LoadFile(string path)
        {
            // The file is loaded before the view is set and printing starts, because print and
            // scroll calls act on whatever document the control currently holds.
            AxAcrobatPdf.LoadFile(path);
            AxAcrobatPdf.src = path;
            AxAcrobatPdf.setViewScroll("FitH", 0f);
            // Opens the print dialog straight after loading, so each call to this method both
            // shows the file and prompts the user to print it.
            AxAcrobatPdf.printWithDialog();
        }
        /// <summary>
        /// Sets the show tool bar.
        /// </summary>
        /// <param name="on">true to show the tool bar.</param>
        public void SetShowToolBar(bool on)
        {
            AxAcrobatPdf.setShowToolbar(on);
        }
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the ActiveX control is a child control
            // and is released by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            var manager = new System.ComponentModel.ComponentResourceManager(typeof(PrintPdfHost));
            this.AxAcrobatPdf = new AxAcroPDFLib.AxAcroPDF();
            ((System.ComponentModel.ISupportInitialize)(this.AxAcrobatPdf)).BeginInit();
            this.SuspendLayout();
            this.AxAcrobatPdf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxAcrobatPdf.Enabled = true;
            this.AxAcrobatPdf.Location = new System.Drawing.Point(0, 0);
            this.AxAcrobatPdf.Name = "AxAcrobatPdf";
            this.AxAcrobatPdf.OcxState = ((System.Windows.Forms.AxHost.State)(manager.GetObject("AxAcrobatPdf.OcxState")));
            this.AxAcrobatPdf.Size = new System.Drawing.Size(150, 150);
            this.AxAcrobatPdf.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AxAcrobatPdf);
            this.Name = "PrintPdfHost";
            ((System.ComponentModel.ISupportInitialize)(this.AxAcrobatPdf)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
