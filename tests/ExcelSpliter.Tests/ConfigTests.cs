/*
 * Checks three things: that the split configuration is read for the test year, that range text is
 * parsed in each of its forms, and that the print settings are read from printconfig.ini and
 * written back as XML elements. The expected values come from the configuration files beside the
 * tests. The print tests also read the UserContext singleton, which every test in the process
 * shares.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Beldevo.Year_2020_Rep.Configuration;
using Beldevo.Year_2020_Rep.ExcelSpliter.Model;
using GemBox.Spreadsheet;
using Xunit;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ReadReport_ReadsTheYearsSpliterXmlForTheHorizontalPaper()
        {
            ModelSpliterConfig config = ExcelSpliterConfigReader.ReadReport(TestFiles.Year);

            ModelSpliterItem paged = config.Items[0];
            Assert.Equal(new[] { "j1_1", "分地区统计表" }, paged.Names);
            Assert.Equal(SpliterItemOption.RowsNotFixed, paged.Option);
            Assert.Equal("j1_1.xlsx", paged.Targets[0].ExcelPath);
            ModelSpliterDataCopy rows = paged.Targets[0].DataCopies[0];
            Assert.Equal(SpliterDataCopyOption.Rows, rows.Option);
            Assert.Equal(4, rows.FromRange.RowIndex);
            Assert.Equal(3, rows.ToRange.RowIndex);
            Assert.Equal(4, rows.ColumnCount);
            ModelSpliterDataCopy range = config.Items[1].Targets[0].DataCopies[1];
            Assert.Equal(SpliterItemOption.RowsFixed, config.Items[1].Option);
            Assert.Equal(SpliterDataCopyOption.Range, range.Option);
            Assert.Equal(3, range.RowCount);
            // A year with no configuration folder is expected to throw DirectoryNotFoundException
            // rather than give an empty configuration.
            Assert.Throws<DirectoryNotFoundException>(() => ExcelSpliterConfigReader.ReadReport(1999));
        }

        [Fact]
        public void ModelSpliterRange_ReadsRowColAndRowCountColCountForms()
        {
            // The separator here is the full-width comma, and it must parse like an ASCII one. The
            // result is row 3 and column 5, each with a count of 1.
            var cell = new ModelSpliterRange("3，5");
            // The colon splits the row part from the column part, and a space or tab splits an
            // index from its count. So "3 2" gives row 3 with a count of 2, and "5\t4" gives
            // column 5 with a count of 4.
            var block = new ModelSpliterRange("3 2:5\t4");
            // Three numbers fit neither form. The range is expected to stay at row 0 and column 0
            // with counts of 1, and no exception is thrown.
            var other = new ModelSpliterRange("3,2,5");

            Assert.Equal(new[] { 3, 1, 5, 1 }, new[] { cell.RowIndex, cell.RowCount, cell.ColumnIndex, cell.ColumnCount });
            Assert.Equal(new[] { 3, 2, 5, 4 }, new[] { block.RowIndex, block.RowCount, block.ColumnIndex, block.ColumnCount });
            Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { other.RowIndex, other.RowCount, other.ColumnIndex, other.ColumnCount });
        }

        /// <summary>
        /// The printconfig.ini beside the tests holds the horizontal orientation only.
        /// </summary>
        [Fact]
        public void PrintConfigManager_ReadsTheFileAndDefaultsTheOrientationItLacks()
        {
            PrinterConfig horizontal = PrintConfigManager.HorizontalPrintConfig;
            PrinterConfig vertical = PrintConfigManager.VerticalPrintConfig;

            Assert.Equal("PDF", horizontal.PrinterName);
            Assert.Equal(PaperType.A4, horizontal.PaperType);
            Assert.True(horizontal.FitWorksheetWidthToPages);
            Assert.False(horizontal.FitWorksheetHeightToPages);
            Assert.Null(horizontal.PrintScale);
            Assert.Equal(0.6, horizontal.LeftMargin);
            // Reading the horizontal configuration is expected to store its paper type on the
            // shared UserContext as well.
            Assert.Equal("A4", UserContext.Instance.HorizontalPaperType);
            Assert.Equal("Laser", vertical.PrinterName);
            Assert.False(vertical.Landscape);
            Assert.Equal(0.2, vertical.RightMargin);
            Assert.True(vertical.FitWorksheetHeightToPages);
        }

        /// <summary>
        /// Save shows a message box, which Mono can't load, so the element it writes for each
        /// orientation is built directly.
        /// </summary>
        [Fact]
        public void PrintConfigManager_SavesTheBlankFormDateAndPageNumberSettings()
        {
            // The private method is found by name, and the call below passes an XmlDocument, a
            // PrinterConfig and a string. If the method is renamed, GetMethod returns null and the
            // Invoke call throws NullReferenceException.
            MethodInfo toElement = typeof(PrintConfigManager).GetMethod("PrinterConfigToXmlElement", BindingFlags.NonPublic | BindingFlags.Static);
            var config = new PrinterConfig { IsKongBiaoPrint = true, PrintDate = true, PrintPageNumber = false };

            var element = (XmlElement)toElement.Invoke(null, new object[] { new XmlDocument(), config, "vertical" });

            // Booleans are expected as bool.ToString() text ("True" and "False"), so the reader of
            // this XML must parse that form.
            Assert.Equal(new[] { "True", "True", "False" }, new[] { "IsKongBiaoPrint", "PrintDate", "PrintPageNumber" }.Select(element.GetAttribute));
        }
    }
}
