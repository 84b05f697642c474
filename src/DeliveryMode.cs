/*
 * Writes a byte array to a file, and opens a PDF either in PdfViewer or through the shell. The
 * choice depends on whether an Adobe registry key is found under HKLM\Software\Wow6432Node (on
 * 64-bit systems), then HKLM\Software, then HKLM\Software\Policies.
 */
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
            // File.Create overwrites an existing file, using the array length as the buffer size.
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
                        RegistryKey wow6432NodeKey = keyHKLM.OpenSubKey("Wow6432Node");
                        if (null != wow6432NodeKey)
                        {
                            adobe = wow6432NodeKey.OpenSubKey("Adobe");
                        }
                    }
                    if (null == adobe)
                    {
                        adobe = keyHKLM.OpenSubKey("Adobe");
                    }
                    if (null == adobe)
                    {
                        RegistryKey policiesKey =
                            Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Policies");
                        // Without a Policies key the method returns and opens nothing.
                        if (null == policiesKey)
                            return;
                        adobe = policiesKey.OpenSubKey("Adobe");
                    }
                    if (null != adobe)
                    {
                        PdfViewer pdfViewer = new PdfViewer();
                        pdfViewer.LoadPdfViewer(path);
                    }
                }
                // Reached when no Adobe key was found or HKLM\Software could not be opened; the
                // quotes keep a path containing spaces as one argument to Process.Start.
                if (adobe == null)
                {
                    path = "\"" + path + "\"";
                   System.Diagnostics.Process.Start(path);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed.
                Telbeno.Lmo.Logger.AddInTrace.WriteException(ex);
            }
        }
    }
}
