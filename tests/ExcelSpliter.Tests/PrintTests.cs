/*
 * Tests the print setup on spreadsheets and the sending of print jobs.
 * PrinterHelper.SetPrintConfig applies a PrinterConfig to a whole workbook or to one sheet, and
 * ExcelSpliter.SetPrintOption chooses the orientation from a sheet's name. Most checks save and
 * reload the workbook first, so they see the settings the file actually keeps. The print test
 * counts new job files in the Laser and PDF folders beside the tests, which stand for the
 * machine's print queues.
 */
using System;
using System.IO;
using System.Linq;
using System.Printing;
using GemBox.Spreadsheet;
using Xunit;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own temporary
        /// folder. NewFolder also sets the current year to 2020.
        /// </summary>
        private readonly string folder = TestFiles.NewFolder();

        /// <summary>
        /// Saves under a fresh 32-hex-digit name and loads the copy back, so the assertions read
        /// persisted options instead of the in-memory objects.
        /// </summary>
        private ExcelFile SaveAndLoad(ExcelFile file)
        {
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".xlsx");
            file.Save(path, SaveOptions.XlsxDefault);
            return ExcelFile.Load(path);
        }

        [Fact]
        public void SetPrintConfig_SetsEverySheetAndIsSaved()
        {
            ExcelFile file = TestFiles.Sheets(folder, "a", "b");
            // HorizontalCentered and hidden grid lines are not set here, yet the assertions expect
            // them on every sheet after the call.
            var config = new PrinterConfig { PaperType = PaperType.A3, Landscape = true, FitWorksheetWidthToPages = true, LeftMargin = 0.7, RightMargin = 0.6, TopMargin = 0.5, BottomMargin = 0.4 };

            // The workbook overload is expected to reach both sheets, which is why the loop below
            // checks each one.
            PrinterHelper.SetPrintConfig(config, file);

            foreach (ExcelWorksheet sheet in SaveAndLoad(file).Worksheets)
            {
                ExcelPrintOptions options = sheet.PrintOptions;
                Assert.Equal(PaperType.A3, options.PaperType);
                Assert.False(options.Portrait);
                Assert.True(options.HorizontalCentered);
                Assert.Equal(0.7, options.LeftMargin);
                Assert.Equal(0.6, options.BottomMargin, 6);
                Assert.True(options.FitToPage);
                Assert.Equal(1, options.FitWorksheetWidthToPages);
                // A height of 0 leaves the page count free, so only the width is fitted to one
                // page.
                Assert.Equal(0, options.FitWorksheetHeightToPages);
                Assert.False(sheet.ViewOptions.ShowGridLines);
            }
        }

        [Fact]
        public void SetPrintConfig_AScaleTurnsFitToPageOff()
        {
            ExcelFile file = TestFiles.Sheets(folder, "a");
            // This first call turns fit-to-page on, so the second call can be seen to turn it off.
            PrinterHelper.SetPrintConfig(new PrinterConfig { FitWorksheetWidthToPages = true }, file.Worksheets[0]);

            // When PrintScale is set together with FitWorksheetWidthToPages, the scale wins:
            // fit-to-page is cleared, the width goes to 0 and the scaling factor becomes 80.
            PrinterHelper.SetPrintConfig(new PrinterConfig { PrintScale = 80, FitWorksheetWidthToPages = true }, file.Worksheets[0]);

            ExcelPrintOptions options = SaveAndLoad(file).Worksheets[0].PrintOptions;
            Assert.False(options.FitToPage);
            Assert.Equal(0, options.FitWorksheetWidthToPages);
            Assert.Equal(80, options.AutomaticPageBreakScalingFactor);
        }

        [Fact]
        public void SetPrintOption_PicksTheVerticalConfigForJSheetsButTheListedOnes()
        {
            // The expected orientations below make "j1_1" and the upper-case "J2_1" portrait. The
            // other j sheets and "b2" are landscape.
            string[] names = { "j1_1", "J2_1", "j1_3_2", "j1_5", "j2_4", "b2" };
            ExcelFile file = TestFiles.Sheets(folder, names);

            foreach (ExcelWorksheet sheet in file.Worksheets)
            {
                ExcelSpliter.SetPrintOption(sheet);
            }

            Assert.Equal(new[] { true, true, false, false, false, false }, file.Worksheets.Select(sheet => sheet.PrintOptions.Portrait));
            Assert.Equal(100, file.Worksheets[0].ViewOptions.Zoom);
        }

        [Fact]
        public void Print_SendsTheActiveSheetToTheDefaultPrinterAndTheWholeFileToANamedOne()
        {
            string printers = TestFiles.Beside("printers");
            ExcelFile file = TestFiles.Sheets(folder, "a", "b");
            // Snapshots of the job folders let Except isolate this run's files, and Single then
            // fails unless exactly one new job lands in each folder.
            string[] laserBefore = Directory.GetFiles(Path.Combine(printers, "Laser"));
            string[] pdfBefore = Directory.GetFiles(Path.Combine(printers, "PDF"));

            // An empty printer name selects the global default, "Laser", which receives only the
            // active sheet "a". The named "PDF" printer gets every sheet. An unknown name throws
            // ArgumentException.
            PrinterHelper.Print(new PrinterConfig { PrinterName = string.Empty }, file);
            PrinterHelper.PrintExcelFile(new PrinterConfig { PrinterName = "PDF" }, file);

            Assert.Equal("Laser", PrinterConfig.GlobalDefaultPrintName);
            Assert.Equal(new[] { "Laser", "PDF" }, new LocalPrintServer().GetAllPrintQueues().Select(queue => queue.FullName));
            string activeSheetJob = Directory.GetFiles(Path.Combine(printers, "Laser")).Except(laserBefore).Single();
            string wholeFileJob = Directory.GetFiles(Path.Combine(printers, "PDF")).Except(pdfBefore).Single();
            Assert.Equal(new[] { "a" }, ExcelFile.Load(activeSheetJob).Worksheets.Select(sheet => sheet.Name));
            Assert.Equal(new[] { "a", "b" }, ExcelFile.Load(wholeFileJob).Worksheets.Select(sheet => sheet.Name));
            Assert.Throws<ArgumentException>(() => PrinterHelper.Print(new PrinterConfig { PrinterName = "Nowhere" }, file));
        }
    }
}
