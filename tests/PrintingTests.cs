/*
 * Exercises DeliveryMode's file download and PDF printing, and the PrintPdfHost control. Printing
 * branches on whether a PDF reader registry key exists under the local machine hive: with it, one
 * PdfViewer form hosting the viewer control opens the file and requests the print dialog once;
 * without it, no viewer form opens and the log records Process.Start. Form checks run inside
 * Ui.Run, and the printing tests create and delete the registry keys they depend on.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class PrintingTests
    {
        /// <summary>
        /// Registry path under the local machine hive whose presence decides which printing path is
        /// taken.
        /// </summary>
        private const string AdobeKey = @"Software\Adobe";

        /// <summary>
        /// Writes a short fixed byte sequence through Download to the same temp path each time, so
        /// each printing test has a file to open.
        /// </summary>
        private static string PdfFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "helper-test.pdf");
            new DeliveryMode().Download(new byte[] { 0x25, 0x50, 0x44, 0x46, 0x2D }, path);
            return path;
        }

        [Fact]
        public void DownloadWritesTheBytes()
        {
            var bytes = new byte[] { 1, 2, 3, 250 };
            var path = Path.Combine(Path.GetTempPath(), "helper-download.bin");
            // The file starts longer than the new bytes, so the equality check proves Download
            // replaces the whole content instead of writing over its start.
            File.WriteAllText(path, "an older and longer file");

            new DeliveryMode().Download(bytes, path);

            Assert.Equal(bytes, File.ReadAllBytes(path));
        }

        [Fact]
        public void PrintingWithThePdfReaderInstalledOpensThePrintDialogInTheViewer()
        {
            var path = PdfFile();
            Registry.LocalMachine.CreateSubKey(AdobeKey).Close();
            try
            {
                Ui.Run(() =>
                {
                    new DeliveryMode().PrintDocumentpdf(path);

                    // Single fails unless exactly one viewer form is open.
                    var viewer = Application.OpenForms.OfType<PdfViewer>().Single();
                    var pdf = viewer.Controls.OfType<PrintPdfHost>().Single().AxAcrobatPdf;
                    Assert.True(viewer.Visible);
                    Assert.Equal(path, pdf.LoadedFile);
                    Assert.Equal(path, pdf.src);
                    Assert.Equal("FitH", pdf.ViewMode);
                    Assert.Equal(1, pdf.PrintDialogRequests);
                    // Closes the viewer so it doesn't stay in Application.OpenForms, where the
                    // next test expects no PdfViewer.
                    viewer.Close();
                });
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(AdobeKey, false);
            }
        }

        [Fact]
        public void PrintingWithoutThePdfReaderHandsTheFileToTheShell()
        {
            var path = PdfFile();
            // False makes the delete quiet when the key doesn't exist.
            Registry.LocalMachine.DeleteSubKeyTree(AdobeKey, false);
            // Every Windows has this key; the reader would be looked for under it last.
            Registry.LocalMachine.CreateSubKey(@"Software\Policies").Close();
            // Collects log output while printing, so the Process.Start entry can be checked after
            // Ui.Run returns.
            using (var log = new LogRecorder())
            {
                Ui.Run(() =>
                {
                    new DeliveryMode().PrintDocumentpdf(path);

                    Assert.Empty(Application.OpenForms.OfType<PdfViewer>());
                });

                Assert.Contains("Process.Start", log.Text);
            }
        }

        [Fact]
        public void PdfHostLoadsTheFileAndShowsTheToolbarAsAsked()
        {
            var path = PdfFile();
            Ui.Run(() =>
            {
                using (var host = new PrintPdfHost())
                {
                    // The toolbar shows by default until SetShowToolBar(false) turns it off.
                    Assert.True(host.AxAcrobatPdf.ShowToolbar);

                    host.SetShowToolBar(false);
                    host.LoadFile(path);

                    Assert.False(host.AxAcrobatPdf.ShowToolbar);
                    Assert.Equal(path, host.AxAcrobatPdf.LoadedFile);
                    // LoadFile alone leads to one print dialog request on the control.
                    Assert.Equal(1, host.AxAcrobatPdf.PrintDialogRequests);
                }
            });
        }
    }
}
