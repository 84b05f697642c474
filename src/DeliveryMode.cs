namespace Telbeno.Lmo.Helper
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Microsoft.Win32;
    using System.IO.Compression;
    
    public class DeliveryMode
    {
        public void Download(byte[] bytes,string path)
        {
            using (var fs = File.Create(path, bytes.Length))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
        }
        
        public void PrintDocumentpdf(string path)
        {
            try
            {
                RegistryKey adobe = null;
                RegistryKey keyHKLM = Registry.LocalMachine.OpenSubKey("Software");
                if (null != keyHKLM)
                {
                    if (Environment.Is64BitOperatingSystem)
                    {
                        RegistryKey sbOSKey64 = keyHKLM.OpenSubKey("Wow6432Node");
                        if (null != sbOSKey64)
                        {
                            adobe = sbOSKey64.OpenSubKey("Adobe");
                        }
                    }
                    if (null == adobe)
                    {
                        adobe = keyHKLM.OpenSubKey("Adobe");
                    }
                    if (null == adobe)
                    {
                        RegistryKey sbOSPol =
                            Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Policies");
                        if (null == sbOSPol)
                            return;
                        adobe = sbOSPol.OpenSubKey("Adobe");
                    }
                    if (null != adobe)
                    {
                        PdfViewer pdfViewer = new PdfViewer();
                        pdfViewer.LoadPdfViewer(path);
                    }
                }
                if (adobe == null)
                {
                    path = "\"" + path + "\"";
                   System.Diagnostics.Process.Start(path);
                }
            }
            catch (Exception ex)
            {
                Telbeno.Lmo.Logger.AddInTrace.WriteException(ex);
            }
        }
    }
}
