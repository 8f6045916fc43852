// Stand-in for the commercial spreadsheet library (see README): writes each sheet's cell text onto
// one XPS page for the WPF preview. It names WPF types, so it runs on Windows only and is kept out
// of the .xlsx path.
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    internal static class XpsWriter
    {
        private const double Dpi = 96;
        private const double RowHeight = 20;
        private const double CharacterWidth = 7;

        /// <summary>
        /// WPF elements need a single-threaded apartment, so the pages are built on a thread of
        /// their own.
        /// </summary>
        public static void Write(XLWorkbook workbook, string path)
        {
            var thread = new Thread(() => WritePages(workbook, path));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }

        private static void WritePages(XLWorkbook workbook, string path)
        {
            var document = new FixedDocument();
            foreach (IXLWorksheet sheet in workbook.Worksheets)
            {
                bool portrait = sheet.PageSetup.PageOrientation != XLPageOrientation.Landscape;
                double width = (sheet.PageSetup.PaperSize == XLPaperSize.A3Paper ? 11.69 : 8.27) * Dpi;
                double height = (sheet.PageSetup.PaperSize == XLPaperSize.A3Paper ? 16.54 : 11.69) * Dpi;
                var page = new FixedPage { Width = portrait ? width : height, Height = portrait ? height : width };
                double left = sheet.PageSetup.Margins.Left * Dpi;
                double top = sheet.PageSetup.Margins.Top * Dpi;
                foreach (IXLCell cell in sheet.CellsUsed(XLCellsUsedOptions.Contents))
                {
                    double x = left + Enumerable.Range(1, cell.Address.ColumnNumber - 1).Sum(column => sheet.Column(column).Width) * CharacterWidth;
                    var text = new TextBlock { Text = cell.GetFormattedString() };
                    FixedPage.SetLeft(text, x);
                    FixedPage.SetTop(text, top + (cell.Address.RowNumber - 1) * RowHeight);
                    page.Children.Add(text);
                }
                var content = new PageContent();
                ((IAddChild)content).AddChild(page);
                document.Pages.Add(content);
            }
            using (var xps = new XpsDocument(path, FileAccess.ReadWrite))
            {
                var serializer = new XpsSerializationManager(new XpsPackagingPolicy(xps), false);
                serializer.SaveAsXaml(document);
                xps.Close();
            }
        }
    }
}
