/*
 * Tests how report sheets are split into template-based files, using the 2020 report configuration
 * and the templates and samples beside the test assembly. Each test reloads the written files and
 * checks the paths, the copied cells and styles, the footers and the orientation. Split pages row
 * tables into numbered files and fills a fixed table into a single file. SplitJBPrint adds a unit
 * code to some names, SplitEmpty writes blank templates, and AddFooterHeader sets the footer text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Beldevo.Year_2020_Rep.ExcelSpliter.Model;
using GemBox.Spreadsheet;
using Xunit;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Tests
{
    public class SplitTests
    {
        private readonly string folder = TestFiles.NewFolder();

        [Fact]
        public void Split_PagesTheRowsIntoTemplatesWithFooterAndOpenRightEdge()
        {
            var reported = new List<string>();
            // The arguments are the output folder, a name prefix, the configured item, the source
            // workbook, the starting page number, the print time and a handler. The handler is
            // called once for each file written, and here it records the file paths in order.
            List<ExcelAfterSplitItem> result = ExcelSpliter.Split(folder, "j1_1", TestFiles.Item("j1_1"), ExcelFile.Load(TestFiles.Beside("samples/j1_1.xlsx")), 1, new DateTime(2020, 6, 30, 15, 30, 0), token => reported.Add(token.Item.FilePath));

            // Paths take the form year_prefix_target_index, with a zero-based index. The second
            // file's footer still reads 第2页 because the page number is the starting page 1 plus
            // index 1.
            Assert.Equal(new[] { Path.Combine(folder, "2020_j1_1_j1_1_0.xlsx"), Path.Combine(folder, "2020_j1_1_j1_1_1.xlsx") }, reported);
            Assert.Equal(reported, result.Select(item => item.FilePath));
            ExcelWorksheet second = TestFiles.FirstSheet(reported[1]);
            // Cells are zero-based, so [1, 1] is B2, where the unit from the source is copied.
            Assert.Equal("东山县统计局", second.Cells[1, 1].Value);
            // Data on the template starts at row index 3. The second page begins at village 35
            // because the first page held 34 rows, and the 40-row sample ends at index 8.
            Assert.Equal("第35村", second.Cells[3, 0].Value);
            Assert.Equal("0.00", second.Cells[3, 3].Style.NumberFormat);
            Assert.Equal("第40村", second.Cells[8, 0].Value);
            Assert.Null(second.Cells[9, 0].Value);
            Assert.Equal("2020-06-30 15:30:00", TestFiles.Footer(second).LeftSection.Content);
            Assert.Equal("第2页", TestFiles.Footer(second).RightSection.Content);
            // On row index 2, column D loses its right border while column C keeps a thin one,
            // leaving the table's right edge open.
            Assert.Equal(LineStyle.None, second.Cells[2, 3].Style.Borders[IndividualBorder.Right].LineStyle);
            Assert.Equal(LineStyle.Thin, second.Cells[2, 2].Style.Borders[IndividualBorder.Right].LineStyle);
            Assert.True(second.PrintOptions.Portrait);
        }

        [Fact]
        public void Split_FixedTableFillsOneFileFromCellAndRangeCopies()
        {
            // A fixed table gives exactly one file, and its name has no page index. With no print
            // time passed, the left footer stays empty.
            ExcelAfterSplitItem file = ExcelSpliter.Split(folder, "b2", TestFiles.Item("b2"), ExcelFile.Load(TestFiles.Beside("samples/b2.xlsx"))).Single();

            Assert.Equal(Path.Combine(folder, "2020_b2_b2.xlsx"), file.FilePath);
            ExcelWorksheet sheet = TestFiles.FirstSheet(file.FilePath);
            Assert.Equal("东山县统计局", sheet.Cells[1, 1].Value);
            Assert.Equal("三月", sheet.Cells[5, 0].Value);
            Assert.Equal(10800.0, sheet.Cells[5, 2].Value);
            Assert.Equal("#,##0.00", sheet.Cells[5, 2].Style.NumberFormat);
            Assert.False(sheet.PrintOptions.Portrait);
            Assert.Equal(string.Empty, TestFiles.Footer(sheet).LeftSection.Content);
        }

        [Fact]
        public void Split_Gives34RowsAPageAndOneFileForAnEmptyTable()
        {
            ModelSpliterItem item = TestFiles.Item("j1_1");

            // At 34 rows per page, 68 rows fill two files and 70 rows need three. The third file
            // holds rows 69 and 70 at indices 3 and 4.
            Assert.Equal(2, ExcelSpliter.Split(folder, "a", item, TestFiles.J1Source(folder, 68)).Count);
            List<ExcelAfterSplitItem> three = ExcelSpliter.Split(folder, "b", item, TestFiles.J1Source(folder, 70));
            Assert.Equal(3, three.Count);
            Assert.Equal("第70村", TestFiles.FirstSheet(three[2].FilePath).Cells[4, 0].Value);
            // An empty source still yields one template file with the unit filled in. FileName
            // drops the year and the index that FilePath carries.
            ExcelAfterSplitItem empty = ExcelSpliter.Split(folder, "c", item, TestFiles.J1Source(folder, 0)).Single();
            Assert.Equal("c_j1_1", empty.FileName);
            Assert.Equal("东山县统计局", TestFiles.FirstSheet(empty.FilePath).Cells[1, 1].Value);
        }

        [Fact]
        public void Split_CancelStopsThePagingOfTheTarget()
        {
            // Setting Cancel in the handler for the first file stops the paging, so the second
            // page file is never written.
            List<ExcelAfterSplitItem> files = ExcelSpliter.Split(folder, "j1_1", TestFiles.Item("j1_1"), TestFiles.J1Source(folder, 70), tokenHandler: token => token.Cancel = true);

            Assert.Single(files);
            Assert.False(File.Exists(Path.Combine(folder, "2020_j1_1_j1_1_1.xlsx")));
        }

        [Fact]
        public void SplitJBPrint_PutsTheUnitCodeInFixedAndEmptyNamesOnly()
        {
            // The unit code is appended to the fixed table's path and to the empty table's name.
            // The 40-row paged files keep their plain names, and FileName again omits the year.
            ExcelAfterSplitItem fixedFile = ExcelSpliter.SplitJBPrint("D01", folder, "b2", TestFiles.Item("b2"), ExcelFile.Load(TestFiles.Beside("samples/b2.xlsx"))).Single();
            List<ExcelAfterSplitItem> paged = ExcelSpliter.SplitJBPrint("D01", folder, "j1_1", TestFiles.Item("j1_1"), TestFiles.J1Source(folder, 40));
            ExcelAfterSplitItem empty = ExcelSpliter.SplitJBPrint("D01", folder, "e", TestFiles.Item("j1_1"), TestFiles.J1Source(folder, 0)).Single();

            Assert.Equal(Path.Combine(folder, "2020_b2_b2_D01_D01.xlsx"), fixedFile.FilePath);
            Assert.Equal("三月", TestFiles.FirstSheet(fixedFile.FilePath).Cells[5, 0].Value);
            Assert.Equal(new[] { "j1_1_j1_1_0", "j1_1_j1_1_1" }, paged.Select(item => item.FileName));
            Assert.Equal("e_j1_1_D01", empty.FileName);
            Assert.True(File.Exists(empty.FilePath));
        }

        [Fact]
        public void SplitEmpty_WritesBlankTemplatesWithTheNextPageNumbers()
        {
            // SplitEmpty writes one blank template for each target, in target order. Each file
            // takes the next page number after the starting page 5, so the files read 5 and 6, and
            // the unit cell stays empty.
            var item = new ModelSpliterItem
            {
                Option = SpliterItemOption.RowsFixed,
                Targets = new List<ModelSpliterTarget>
                {
                    new ModelSpliterTarget { Name = "j1_1", ExcelPath = "j1_1.xlsx" },
                    new ModelSpliterTarget { Name = "b2", ExcelPath = "b2.xlsx" },
                },
            };

            List<ExcelAfterSplitItem> files = ExcelSpliter.SplitEmpty(folder, "blank", item, 5);

            Assert.Equal(new[] { "blank_j1_1", "blank_b2" }, files.Select(file => file.FileName));
            ExcelWorksheet first = TestFiles.FirstSheet(files[0].FilePath);
            ExcelWorksheet second = TestFiles.FirstSheet(files[1].FilePath);
            Assert.Null(first.Cells[1, 1].Value);
            Assert.Equal("第5页", TestFiles.Footer(first).RightSection.Content);
            Assert.Equal("第6页", TestFiles.Footer(second).RightSection.Content);
            Assert.False(second.PrintOptions.Portrait);
        }

        [Fact]
        public void AddFooterHeader_WritesTheTimeAndOnlyPageNumbersAboveZero()
        {
            // The same template is loaded three times, so each call below works on its own sheet.
            ExcelWorksheet pageZero = TestFiles.FirstSheet(TestFiles.Beside("Reports/2020/A4/j1_1.xlsx"));
            ExcelWorksheet noTime = TestFiles.FirstSheet(TestFiles.Beside("Reports/2020/A4/j1_1.xlsx"));
            ExcelWorksheet nothing = TestFiles.FirstSheet(TestFiles.Beside("Reports/2020/A4/j1_1.xlsx"));
            // Preset text shows that a call without arguments clears existing footer sections.
            nothing.HeadersFooters.DefaultPage.Footer.CenterSection.Content = "旧";

            // The time is written as yyyy-MM-dd HH:mm:ss. Page 0 writes no page number, and
            // DateTime.MinValue writes no time.
            ExcelSpliter.AddFooterHeader(pageZero, 0, new DateTime(2020, 1, 2, 8, 5, 9));
            ExcelSpliter.AddFooterHeader(noTime, 4, DateTime.MinValue);
            ExcelSpliter.AddFooterHeader(nothing);

            Assert.Equal("2020-01-02 08:05:09", TestFiles.Footer(pageZero).LeftSection.Content);
            Assert.Equal(string.Empty, TestFiles.Footer(pageZero).RightSection.Content);
            Assert.Equal(string.Empty, TestFiles.Footer(noTime).LeftSection.Content);
            Assert.Equal("第4页", TestFiles.Footer(noTime).RightSection.Content);
            Assert.Equal(string.Empty, TestFiles.Footer(nothing).CenterSection.Content);
            Assert.Equal(string.Empty, TestFiles.Footer(nothing).RightSection.Content);
        }
    }
}
