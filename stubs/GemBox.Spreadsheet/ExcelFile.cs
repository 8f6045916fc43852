// Stand-in for the commercial spreadsheet library, which no registry here serves (see README).
// It offers only the members this project calls and hands the real work to ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    /// <summary>
    /// Keeps the key it is given and checks nothing: this stand-in is not the licensed library.
    /// </summary>
    public static class SpreadsheetInfo
    {
        internal static string LicenseKey { get; private set; }

        public static void SetLicense(string serialKey)
        {
            LicenseKey = serialKey;
        }
    }

    public class SaveOptions
    {
        private static readonly SaveOptions xlsxDefault = new SaveOptions();

        public static SaveOptions XlsxDefault
        {
            get { return xlsxDefault; }
        }
    }

    public enum SelectionType
    {
        ActiveSheet,
        EntireFile,
    }

    public class PrintOptions
    {
        public SelectionType SelectionType { get; set; }
    }

    public class ExcelFile
    {
        private readonly XLWorkbook workbook;
        private readonly string name;

        private ExcelFile(XLWorkbook workbook, string name)
        {
            this.workbook = workbook;
            this.name = name;
            Worksheets = new ExcelWorksheetCollection(workbook);
        }

        public ExcelWorksheetCollection Worksheets { get; private set; }

        public static ExcelFile Load(string path)
        {
            return new ExcelFile(new XLWorkbook(path), Path.GetFileNameWithoutExtension(path));
        }

        public void Save(string path, SaveOptions options)
        {
            workbook.SaveAs(path);
        }

        /// <summary>
        /// Chooses the format by the extension: .xps (the preview's) is drawn with WPF, anything
        /// else is saved as .xlsx.
        /// </summary>
        public void Save(string path)
        {
            if (string.Equals(Path.GetExtension(path), ".xps", StringComparison.OrdinalIgnoreCase))
            {
                SaveXps(path);
            }
            else
            {
                workbook.SaveAs(path);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveXps(string path)
        {
            XpsWriter.Write(workbook, path);
        }

        public void Print(string printerName)
        {
            Print(printerName, new PrintOptions());
        }

        /// <summary>
        /// Sends the selected sheets, as one .xlsx job file, to the printer's queue; an empty name
        /// means the default printer, and an unknown one throws.
        /// </summary>
        public void Print(string printerName, PrintOptions options)
        {
            PrintQueue queue = string.IsNullOrEmpty(printerName)
                ? LocalPrintServer.GetDefaultPrintQueue()
                : new LocalPrintServer().GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local }).FirstOrDefault(item => item.FullName == printerName);
            if (queue == null)
            {
                throw new ArgumentException("Unknown printer: " + printerName, "printerName");
            }
            string document = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            // ClosedXML bases the workbook's next save on the stream it last saved to, so the
            // stream stays open.
            var saved = new MemoryStream();
            workbook.SaveAs(saved);
            using (var job = new XLWorkbook(new MemoryStream(saved.ToArray())))
            {
                if (options.SelectionType == SelectionType.ActiveSheet)
                {
                    IXLWorksheet active = job.Worksheets.FirstOrDefault(ws => ws.TabActive) ?? job.Worksheet(1);
                    foreach (var other in job.Worksheets.Where(ws => ws != active).ToList())
                    {
                        other.Delete();
                    }
                }
                job.SaveAs(document);
            }
            try
            {
                queue.AddJob(name, document, false);
            }
            finally
            {
                File.Delete(document);
            }
        }
    }

    public class ExcelWorksheetCollection : IEnumerable<ExcelWorksheet>
    {
        private readonly XLWorkbook workbook;

        internal ExcelWorksheetCollection(XLWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public ExcelWorksheet this[int index]
        {
            get { return new ExcelWorksheet(workbook.Worksheet(index + 1)); }
        }

        public IEnumerator<ExcelWorksheet> GetEnumerator()
        {
            return workbook.Worksheets.Select(ws => new ExcelWorksheet(ws)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
