// Stand-in for PdfSharp.Pdf.Printing.PdfFilePrinter (PDFsharp 1.x, gone in PDFsharp 6): prints a
// PDF file by handing it to Adobe Reader/Acrobat (AdobeReaderPath) with its /t (print to printer)
// switch.
using System;
using System.Diagnostics;
using System.IO;

namespace PdfSharp.Pdf.Printing
{
    public class PdfFilePrinter
    {
        /// <summary>Full path of the reader executable (AcroRd32.exe or Acrobat.exe).</summary>
        public static string AdobeReaderPath { get; set; }

        private readonly string PdfFileName;
        private readonly string PrinterName;

        public PdfFilePrinter(string pdfFileName, string printerName)
        {
            PdfFileName = pdfFileName;
            PrinterName = printerName;
        }

        /// <summary>Starts the reader to print the file on the printer.</summary>
        public void Print()
        {
            if (string.IsNullOrEmpty(AdobeReaderPath) || !File.Exists(AdobeReaderPath))
                throw new InvalidOperationException("AdobeReaderPath does not name an existing file.");
            if (!File.Exists(PdfFileName))
                throw new FileNotFoundException("PDF file not found.", PdfFileName);
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = AdobeReaderPath,
                Arguments = "/t \"" + PdfFileName + "\" \"" + PrinterName + "\"",
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process.Start(info)) { }
        }
    }
}
