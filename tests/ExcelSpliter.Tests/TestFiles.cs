using System;
using System.IO;
using System.Linq;
using Beldevo.Year_2020_Rep.Configuration;
using Beldevo.Year_2020_Rep.ExcelSpliter.Model;
using ClosedXML.Excel;
using GemBox.Spreadsheet;
using Xunit;

// The tests share the current year, the print configuration and the printers' folders.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Tests
{
    /// <summary>
    /// The example's 2020 configuration, templates and samples lie beside the tests.
    /// </summary>
    static class TestFiles
    {
        public const int Year = 2020;

        public static string NewFolder()
        {
            UserContext.Instance.CurrentYear = Year;
            string folder = Path.Combine(Path.GetTempPath(), "excelspliter-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Beside(string relativePath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }

        public static ModelSpliterItem Item(string name)
        {
            return ExcelSpliterConfigReader.ReadReport(Year).Items.First(item => item.Names.Contains(name));
        }

        /// <summary>
        /// A filled j1_1 sheet: the unit in B2, the header in row 4, dataRows rows from row 5.
        /// </summary>
        public static ExcelFile J1Source(string folder, int dataRows)
        {
            string path = Path.Combine(folder, "source-" + dataRows + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("j1_1");
                sheet.Cell(2, 2).Value = "东山县统计局";
                sheet.Cell(4, 1).Value = "地区";
                for (int row = 0; row < dataRows; row++)
                {
                    sheet.Cell(5 + row, 1).Value = "第" + (row + 1) + "村";
                    sheet.Cell(5 + row, 2).Value = row;
                }
                workbook.SaveAs(path);
            }
            return ExcelFile.Load(path);
        }

        /// <summary>
        /// A workbook with an empty sheet of each name, loaded through the spreadsheet library.
        /// </summary>
        public static ExcelFile Sheets(string folder, params string[] names)
        {
            string path = Path.Combine(folder, "sheets.xlsx");
            using (var workbook = new XLWorkbook())
            {
                foreach (string name in names)
                {
                    workbook.AddWorksheet(name).Cell(1, 1).Value = name;
                }
                workbook.SaveAs(path);
            }
            return ExcelFile.Load(path);
        }

        public static ExcelWorksheet FirstSheet(string path)
        {
            return ExcelFile.Load(path).Worksheets[0];
        }

        public static HeaderFooter Footer(ExcelWorksheet sheet)
        {
            return sheet.HeadersFooters.DefaultPage.Footer;
        }
    }
}
