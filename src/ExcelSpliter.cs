/*
 * Splits a filled report worksheet into printable Excel files, one or more per configured target,
 * by copying its cells into fresh template workbooks. Each public Split or SplitJBPrint call that
 * receives a workbook first saves and reloads it, then passes its first worksheet to the worksheet
 * overload. That overload loops over the targets and either pages the data rows in blocks of
 * maxRow or fills a single fixed-layout template. Every produced file then goes through
 * SetPrintOption and AddFooterHeader, and the tokenHandler callback can stop the run after each
 * save. The running page number is a local counter passed to AddFooterHeader, and the year comes
 * from UserContext on each use.
 */
#define TRACE
namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using GemBox.Spreadsheet;
    using Beldevo.Year_2020_Rep.Configuration;
    using Model;
    using log4net;


    /// <summary>
    /// The static methods do all the splitting; the shared state is only maxRow, the logger and the
    /// license set once in the static constructor.
    /// </summary>
    public class ExcelSpliter
    {
        /// <summary>
        /// Only AddFooterHeader uses this logger, to record formatting steps that fail without
        /// stopping the split.
        /// </summary>
        static ILog log = LogManager.GetLogger(typeof(ExcelSpliter));

        /// <summary>
        /// Read from UserContext on every access, so the template folder follows whatever year is
        /// current at the moment a template is loaded.
        /// </summary>
        private static int year
        {
            get
            {
                return UserContext.Instance.CurrentYear;
            }
        }
        /// <summary>
        /// Number of source data rows placed on one output page in the RowsNotFixed mode; it sets
        /// both the page count and the block size.
        /// </summary>
        static int maxRow = 34;

        static double autoFixScaling = 1.00;

        /// <summary>
        /// Runs before the first use of any static member, so the GemBox license is set before any
        /// workbook below is loaded or saved.
        /// </summary>
        static ExcelSpliter()
        {
            SpreadsheetInfo.SetLicense("YOUR-LICENSE-KEY");
        }
        public void Split(string name, ExcelFile file)
        {
           
        }
        /// <summary>
        /// Returns an empty list when no workbook is given, so callers can pass a missing workbook
        /// without a null check.
        /// </summary>
        public static List<ExcelAfterSplitItem> Split(string saveFolder, string sign, ModelSpliterItem configItem, ExcelFile ef, int totalPageNumber = -1, DateTime? printTime = null, Action<ExcelSpliterToken> tokenHandler = null)
        {
            if (ef == null)
            {
                return new List<ExcelAfterSplitItem>();
            }
            // The intermediate copy is named after sign and stays in saveFolder next to the split
            // output, so two calls with the same sign overwrite each other's copy.
            string templateBeforeSplitPath = Path.Combine(saveFolder, string.Format("{0}-BeforeSplit.xlsx", sign));
            ef.Save(templateBeforeSplitPath, SaveOptions.XlsxDefault);
            // Trace output is compiled into this file because TRACE is defined at its top.
            Trace.WriteLine("before split template path:" + templateBeforeSplitPath);
            ef = ExcelFile.Load(templateBeforeSplitPath);
            // Only the first worksheet of the reloaded workbook is split; any other sheets are
            // ignored.
            return Split(saveFolder, sign, configItem, ef.Worksheets[0], totalPageNumber, printTime, tokenHandler);
        }


        //JB专有方法，生成空白模板
        public static List<ExcelAfterSplitItem> SplitEmpty(string saveFolder, string sign, ModelSpliterItem configItem, int totalPageNumber = -1, DateTime? printTime = null, Action<ExcelSpliterToken> tokenHandler = null)
        {
            // No source worksheet is involved: each target's template is saved with only print
            // settings and footer applied.
            List<ExcelAfterSplitItem> result = new List<ExcelAfterSplitItem>();
            // With page numbering on, each blank template gets the next page number.
            int tempPnum = 0;
            // A negative totalPageNumber leaves tempPnum at -1, and AddFooterHeader then writes no
            // page label on any file.
            if (totalPageNumber >= 0)
            {
                tempPnum += totalPageNumber;
            }
            else
            {
                tempPnum = -1;
            }
            for (int i = 0; i < configItem.Targets.Count; i++)
            {
                var target = configItem.Targets[i];
                // The folder comes from ConfigXMLFolder formatted with the year and the horizontal
                // config's paper type, and target.ExcelPath is resolved inside it.
                var templateFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));
                var templateWorksheet = templateFile.Worksheets[0];
                string fileName = string.Format("{0}_{1}", sign, target.Name);
                ExcelAfterSplitItem excelAfterSplitItem = new ExcelAfterSplitItem { Name = sign, FileName = fileName, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}.xlsx", UserContext.Instance.CurrentYear, fileName)) };
                result.Add(excelAfterSplitItem);
                // Print settings and footer must be applied before Save, because the saved file is
                // the only output.
                SetPrintOption(templateWorksheet);
                AddFooterHeader(templateWorksheet, tempPnum, printTime);
                templateFile.Save(excelAfterSplitItem.FilePath, SaveOptions.XlsxDefault);
                // The counter grows only when numbering is on, so consecutive targets get
                // consecutive page numbers starting at totalPageNumber.
                if (tempPnum >= 0)
                {
                    tempPnum++;
                }
                // The item is already in result and on disk before the handler sees it; a cancel
                // ends the loop and returns the files written so far.
                ExcelSpliterToken token = new ExcelSpliterToken();
                token.Item = excelAfterSplitItem;
                if (tokenHandler != null)
                {
                    tokenHandler(token);
                    if (token.Cancel)
                    {
                        break;
                    }
                }

            }
            return result;

        }


        /// <summary>
        /// Does the actual split. Output file paths are built from the current year, sign and
        /// target name, and each saved file is announced through tokenHandler in the order it is
        /// written.
        /// </summary>
        public static List<ExcelAfterSplitItem> Split(string saveFolder, string sign, ModelSpliterItem configItem, ExcelWorksheet sourceWorksheet, int totalPageNumber = -1, DateTime? printTime = null, Action<ExcelSpliterToken> tokenHandler = null)
        {
            List<ExcelAfterSplitItem> result = new List<ExcelAfterSplitItem>();
            bool hasPageCopy = false;
            int total = 0;
            // Example: totalPageNumber 3 gives pages 3, 4, 5… across all targets; -1 turns
            // numbering off and total stays -1 for the whole run.
            if (totalPageNumber >= 0)
            {
                total += totalPageNumber;
                hasPageCopy = true;
            }
            else
            {
                total = -1;
                hasPageCopy = false;
            }
            // The page counter carries across targets, so numbering continues from one target's
            // last page into the next target.
            for (int i = 0; i < configItem.Targets.Count; i++)
            {
                var target = configItem.Targets[i];


                // Only RowsNotFixed and RowsFixed produce files; any other option value skips the
                // target silently.
                switch (configItem.Option)
                {
                    case SpliterItemOption.RowsNotFixed:
                        // Cell and Range copies fill the parts that repeat on every page, while
                        // Rows copies carry the paged data.
                        var cellDataCopies = target.DataCopies.FindAll(itor => itor.Option == SpliterDataCopyOption.Cell || itor.Option == SpliterDataCopyOption.Range);
                        var rowDataCopies = target.DataCopies.FindAll(itor => itor.Option == SpliterDataCopyOption.Rows);

                        // The first Rows copy sets where data starts in the source, so a
                        // RowsNotFixed target needs at least one Rows copy or First() throws.
                        int startRow = rowDataCopies.First().FromRange.RowIndex;
                        // UsedEndRow is exclusive: one past the last used source row, counting
                        // formatted cells too because of the true argument.
                        int UsedEndRow = sourceWorksheet.GetUsedCellRange(true).LastRowIndex + 1;
                        int totalRows = UsedEndRow - startRow;
                        // Ceiling division. Example: startRow 5 and UsedEndRow 80 give totalRows
                        // 75, so n = 2 + 1 = 3 pages; n is 0 only when totalRows is exactly 0.
                        int n = totalRows / maxRow + (totalRows % maxRow == 0 ? 0 : 1);
                        for (int q = 0; q < n; q++)
                        {
                            // Continuing the example, pages start at rows 5, 39 and 73, copying
                            // 34, 34 and min(34, 80 − 73) = 7 rows.
                            int copyFrom = q * maxRow + startRow;
                            int copyRowCount = Math.Min(maxRow, UsedEndRow - copyFrom);
                            // A fresh template is loaded for every page, so no page carries rows
                            // from the previous one.
                            var templateFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));

                            var templateWorksheet = templateFile.Worksheets[0];
                            // Every Rows copy on the page uses the same source block; each copy's
                            // own FromRange row is ignored in favour of copyFrom.
                            foreach (var item in rowDataCopies)
                            {
                                DataCopy(item, sourceWorksheet, templateWorksheet, copyFrom, copyRowCount);
                            }
                            // Cell and Range copies run after the row copies, so where both write
                            // the same target cell the header value remains.
                            foreach (var item in cellDataCopies)
                            {
                                DataCopy(item, sourceWorksheet, templateWorksheet, 0, 0);
                            }
                            // Recomputes the sheet's maximum used column after all copies have
                            // written into it.
                            templateWorksheet.CalculateMaxUsedColumns();
                            // The page index q is part of the name, so pages of one target get
                            // distinct files such as sign_name_0, sign_name_1.
                            string fileName = string.Format("{0}_{1}_{2}", sign, target.Name, q);
                            ExcelAfterSplitItem excelAfterSplitItem = new ExcelAfterSplitItem { Name = sign, FileName = fileName, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}.xlsx", UserContext.Instance.CurrentYear, fileName)) };
                            result.Add(excelAfterSplitItem);
                            SetPrintOption(templateWorksheet);
                            // total is read before it is incremented, so the first page gets
                            // totalPageNumber itself.
                            AddFooterHeader(templateWorksheet, total, printTime);
                            templateFile.Save(excelAfterSplitItem.FilePath, SaveOptions.XlsxDefault);

                            // Increment follows the save, so numbering stays in step with files
                            // written even if the handler cancels next.
                            if (hasPageCopy)
                            {
                                total++;
                            }
                            // A token is built even with no handler; cancellation is possible only
                            // when a handler is supplied.
                            ExcelSpliterToken token = new ExcelSpliterToken();
                            token.Item = excelAfterSplitItem;
                            if (tokenHandler != null)
                            {
                                tokenHandler(token);
                                if (token.Cancel)
                                {
                                    // Cancel stops the whole split: no later page or target is
                                    // written.
                                    return result;
                                }
                            }
                        }


                        // With no data rows, one file is still produced from the template with
                        // only the header cells filled, so every target yields at least one file.
                        if (n == 0)//如果为0 那么 印张为空
                        {
                            // Without the page index, this name matches the one RowsFixed would
                            // give the same target.
                            string emptyFileName = string.Format("{0}_{1}", sign, target.Name);
                            ExcelAfterSplitItem emptyExcelAfterSplitItem = new ExcelAfterSplitItem { Name = sign, FileName = emptyFileName, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}.xlsx", UserContext.Instance.CurrentYear, emptyFileName)) };
                            result.Add(emptyExcelAfterSplitItem);

                            // Only Cell and Range copies are applied, leaving the template's data
                            // rows as they are.
                            var emptyTemplateFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));
                            var emptyTemplateWorksheet = emptyTemplateFile.Worksheets[0];
                            foreach (var item in cellDataCopies)
                            {
                                DataCopy(item, sourceWorksheet, emptyTemplateWorksheet, 0, 0);
                            }

                            SetPrintOption(emptyTemplateWorksheet);
                            AddFooterHeader(emptyTemplateWorksheet, total, printTime);
                            emptyTemplateFile.Save(emptyExcelAfterSplitItem.FilePath, SaveOptions.XlsxDefault);

                            // The empty page still uses a page number, so later targets continue
                            // counting after it.
                            if (hasPageCopy)
                            {
                                total++;
                            }
                            ExcelSpliterToken emptyToken = new ExcelSpliterToken();
                            emptyToken.Item = emptyExcelAfterSplitItem;
                            if (tokenHandler != null)
                            {
                                tokenHandler(emptyToken);
                                if (emptyToken.Cancel)
                                {
                                    return result;
                                }
                            }

                        }
                        break;
                    // One file per target: no paging, only fixed Cell and Range copies into the
                    // template.
                    case SpliterItemOption.RowsFixed:
                        var templateFixedFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));
                        var templateFixedWorksheet = templateFixedFile.Worksheets[0];
                        var cellDataCopies2 = target.DataCopies.FindAll(itor => itor.Option == SpliterDataCopyOption.Cell || itor.Option == SpliterDataCopyOption.Range);
                        foreach (var item in cellDataCopies2)
                        {
                            DataCopy(item, sourceWorksheet, templateFixedWorksheet, 0, 0);
                        }
                        // Example: sign "R1" and target "T" give FileName "R1_T" and a file named
                        // year_R1_T.xlsx in saveFolder.
                        string fileName2 = string.Format("{0}_{1}", sign, target.Name);
                        ExcelAfterSplitItem excelAfterSplitItem2 = new ExcelAfterSplitItem { Name = sign, FileName = fileName2, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}.xlsx", UserContext.Instance.CurrentYear, fileName2)) };
                        result.Add(excelAfterSplitItem2);
                        SetPrintOption(templateFixedWorksheet);
                        AddFooterHeader(templateFixedWorksheet, total, printTime);
                        templateFixedFile.Save(excelAfterSplitItem2.FilePath, SaveOptions.XlsxDefault);

                        // Numbering here matches the paged branch: the saved file gets the current
                        // total, then the counter moves on.
                        if (hasPageCopy)
                        {
                            total++;
                        }
                        ExcelSpliterToken token2 = new ExcelSpliterToken();
                        token2.Item = excelAfterSplitItem2;
                        if (tokenHandler != null)
                        {
                            tokenHandler(token2);
                            if (token2.Cancel)
                            {
                                return result;
                            }
                        }
                        break;
                }
            }

            return result;
        }


        /// <summary>
        /// rowIndex and rowCount matter only for Rows copies; Cell and Range copies take positions
        /// from their FromRange and ToRange, which is why callers pass 0, 0.
        /// </summary>
        private static void DataCopy(ModelSpliterDataCopy dataCopy, ExcelWorksheet sourceWorkSheet, ExcelWorksheet targetWorkSheet, int rowIndex = 0, int rowCount = 0)
        {
            switch (dataCopy.Option)
            {
                case SpliterDataCopyOption.Cell:
                    // Copies the value and a non-empty number format; the target cell keeps the
                    // rest of its template style.
                    ExcelCell itemSourceCell = sourceWorkSheet.Cells[dataCopy.FromRange.RowIndex, dataCopy.FromRange.ColumnIndex];
                    ExcelCell itemTargetCell = targetWorkSheet.Cells[dataCopy.ToRange.RowIndex, dataCopy.ToRange.ColumnIndex];
                    itemTargetCell.Value = itemSourceCell.Value;
                    if (!string.IsNullOrEmpty(itemSourceCell.Style.NumberFormat))
                    {
                        itemTargetCell.Style.NumberFormat = itemSourceCell.Style.NumberFormat;
                    }
                    break;
                case SpliterDataCopyOption.Range:
                    // Copies a RowCount by ColumnCount block, mapping source offset (m, n) to the
                    // same offset from ToRange.
                    for (int m = 0; m < dataCopy.RowCount; m++)
                    {
                        for (int n = 0; n < dataCopy.ColumnCount; n++)
                        {
                            ExcelCell itemSourceRangeCell = sourceWorkSheet.Cells[dataCopy.FromRange.RowIndex + m, dataCopy.FromRange.ColumnIndex + n];
                            ExcelCell itemTargetRangeCell = targetWorkSheet.Cells[dataCopy.ToRange.RowIndex + m, dataCopy.ToRange.ColumnIndex + n];
                            itemTargetRangeCell.Value = itemSourceRangeCell.Value;
                            if (!string.IsNullOrEmpty(itemSourceRangeCell.Style.NumberFormat))
                            {
                                itemTargetRangeCell.Style.NumberFormat = itemSourceRangeCell.Style.NumberFormat;
                            }
                            // Assigning the whole source style replaces the target cell's template
                            // formatting, unlike the Cell case.
                            itemTargetRangeCell.Style = itemSourceRangeCell.Style;
                        }
                    }
                    break;
                case SpliterDataCopyOption.Rows:
                    // Only NoMerge and HasMerge proceed, and both copy the same way; any other
                    // value copies nothing.
                    switch (dataCopy.RowsMergeOption)
                    {
                        case SpliterDataCopyRowsMergeOption.NoMerge:
                            break;
                        case SpliterDataCopyRowsMergeOption.HasMerge:
                            break;
                        default:
                            return;
                    }

                    // With rowCount 0 nothing is copied; target rows always start at
                    // ToRange.RowIndex whichever page this is.
                    for (int m = 0; m < rowCount; m++)
                    {
                        for (int n = 0; n < dataCopy.ColumnCount; n++)
                        {
                            // The source row comes from the page offset rowIndex, while the
                            // columns come from this copy's FromRange.
                            ExcelCell itemSourceRangeCell = sourceWorkSheet.Cells[rowIndex + m, dataCopy.FromRange.ColumnIndex + n];
                            ExcelCell itemTargetRangeCell = targetWorkSheet.Cells[dataCopy.ToRange.RowIndex + m, dataCopy.ToRange.ColumnIndex + n];
                            itemTargetRangeCell.Value = itemSourceRangeCell.Value;
                            if (!string.IsNullOrEmpty(itemSourceRangeCell.Style.NumberFormat))
                            {
                                itemTargetRangeCell.Style.NumberFormat = itemSourceRangeCell.Style.NumberFormat;
                            }
                            itemTargetRangeCell.Style = itemSourceRangeCell.Style;

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Also fixes the right border and first column width; the two formatting blocks log their
        /// errors and carry on, so a failure there never stops the save.
        /// </summary>
        public static void AddFooterHeader(ExcelWorksheet targetWorkSheet,  int totalPageNumber = -1, DateTime? printTime = null)
        {

            #region 设置最后一列右边框开口
            try
            {
                // The true argument counts formatted cells as used, so the last column may be a
                // styled but empty one.
                CellRange usedRange = targetWorkSheet.GetUsedCellRange(true);
                int row = 0;
                for (row = 0; row <= usedRange.LastRowIndex; ++row)
                {
                    CellBorders borders = targetWorkSheet.Cells[row, usedRange.LastColumnIndex].Style.Borders;
                    if (borders[IndividualBorder.Right].LineStyle != LineStyle.None)
                    {
                        // Removes the right border of the last used column in every row from 0
                        // down to the last used row.
                        borders[IndividualBorder.Right].LineStyle = LineStyle.None;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("设置最后一列右边框开口错误", ex);
            }
            #endregion

            #region 控制自动列宽
            try
            {
                // Runs only when at least two columns are used. Column 0 is auto-fitted but never
                // made narrower than its template width.
                CellRange usedRangle = targetWorkSheet.GetUsedCellRange(true);
                if (usedRangle.LastColumnIndex >= 1)
                {
                    var colWidth = targetWorkSheet.Columns[0].Width;
                    targetWorkSheet.Columns[0].AutoFit();
                    var newColWidth = targetWorkSheet.Columns[0].Width;
                    if (newColWidth < colWidth)
                        targetWorkSheet.Columns[0].Width = colWidth;
                }
            }
            catch (Exception ex)
            {
                log.Error("自动设置列宽错误", ex);
            }
            #endregion

            // The center footer of default pages is cleared on every call, even when no page
            // number or time is written.
            targetWorkSheet.HeadersFooters.DefaultPage.Footer.CenterSection.Content = string.Empty;
            // DateTime.MinValue and MaxValue count as no time; a page number of 0 or more, or a
            // real time, enables the footer.
            if (totalPageNumber >= 0 || (printTime!=null && printTime != DateTime.MaxValue && printTime != DateTime.MinValue))
            {
                SheetHeaderFooter headerFooter = targetWorkSheet.HeadersFooters;
                // special for the first page head foot.
                if(printTime!=null && printTime != DateTime.MaxValue && printTime != DateTime.MinValue)
                headerFooter.FirstPage.Footer.LeftSection.Append(printTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                // Page 0 passes the earlier check but gets no label, because the label needs a
                // number greater than zero.
                if (totalPageNumber > 0)
                {
                    headerFooter.FirstPage.Footer.RightSection.Append(string.Format(@"第{0}页", totalPageNumber));
                }
                // Copying the first-page footer to the default page puts the same time and page
                // label on every printed page.
                headerFooter.DefaultPage.Footer = headerFooter.FirstPage.Footer;

            }

        }


        /// <summary>
        /// Zoom is set to 100 and a printer configuration is picked from the worksheet's name,
        /// which comes from the template.
        /// </summary>
        public static void SetPrintOption(ExcelWorksheet ws)
        {
            ws.ViewOptions.Zoom = 100;
            var printOptions = ws.PrintOptions;

            PrinterConfig printerConfig = null;

            // Names starting with "j" get the vertical config unless they start with one of the
            // listed prefixes; for example "j3" gets vertical, while "j1_3_a" and "k1" get
            // horizontal.
            if (ws.Name.StartsWith("j", StringComparison.OrdinalIgnoreCase) &&
                //以下表使用的是竖向纸张，所以需要在此做判断
                !ws.Name.StartsWith("j1_3_", StringComparison.OrdinalIgnoreCase) &&
                !ws.Name.StartsWith("j1_5", StringComparison.OrdinalIgnoreCase) &&
                !ws.Name.StartsWith("j1_7", StringComparison.OrdinalIgnoreCase) &&
                !ws.Name.StartsWith("j2_3_", StringComparison.OrdinalIgnoreCase) &&
                !ws.Name.StartsWith("j2_4", StringComparison.OrdinalIgnoreCase) &&
                !ws.Name.StartsWith("j2_6", StringComparison.OrdinalIgnoreCase))
            {
                printerConfig = PrintConfigManager.VerticalPrintConfig;
            }
            else
            {
                printerConfig = PrintConfigManager.HorizontalPrintConfig;
            }

            // The chosen config is handed to PrinterHelper.SetPrintConfig to apply to this
            // worksheet.
            PrinterHelper.SetPrintConfig(printerConfig, ws);
        }

        /// <summary>
        /// Same save, reload and first-sheet steps as Split, ending in the dwdm-aware worksheet
        /// overload.
        /// </summary>
        public static List<ExcelAfterSplitItem> SplitJBPrint(string dwdm, string saveFolder, string sign, ModelSpliterItem configItem, ExcelFile ef, int totalPageNumber = -1, DateTime? printTime = null, Action<ExcelSpliterToken> tokenHandler = null)
        {
            if (ef == null)
            {
                return new List<ExcelAfterSplitItem>();
            }
            string templateBeforeSplitPath = Path.Combine(saveFolder, string.Format("{0}-BeforeSplit.xlsx", sign));
            ef.Save(templateBeforeSplitPath, SaveOptions.XlsxDefault);
            Trace.WriteLine("before split template path:" + templateBeforeSplitPath);
            ef = ExcelFile.Load(templateBeforeSplitPath);
            return SplitJBPrint(dwdm, saveFolder, sign, configItem, ef.Worksheets[0], totalPageNumber, printTime, tokenHandler);
        }
        /// <summary>
        /// Same paging, numbering and cancel logic as the worksheet Split, differing only in how
        /// the RowsFixed and empty-page file names include dwdm.
        /// </summary>
        public static List<ExcelAfterSplitItem> SplitJBPrint(string dwdm, string saveFolder, string sign, ModelSpliterItem configItem, ExcelWorksheet sourceWorksheet, int totalPageNumber = -1, DateTime? printTime = null, Action<ExcelSpliterToken> tokenHandler = null)
        {
            List<ExcelAfterSplitItem> result = new List<ExcelAfterSplitItem>();
            bool hasPageCopy = false;
            int total = 0;
            if (totalPageNumber >= 0)
            {
                total += totalPageNumber;
                hasPageCopy = true;
            }
            else
            {
                total = -1;
                hasPageCopy = false;
            }
            for (int i = 0; i < configItem.Targets.Count; i++)
            {
                var target = configItem.Targets[i];


                switch (configItem.Option)
                {
                    case SpliterItemOption.RowsNotFixed:
                        var cellDataCopies = target.DataCopies.FindAll(itor => itor.Option == SpliterDataCopyOption.Cell || itor.Option == SpliterDataCopyOption.Range);
                        var rowDataCopies = target.DataCopies.FindAll(itor => itor.Option == SpliterDataCopyOption.Rows);

                        int startRow = rowDataCopies.First().FromRange.RowIndex;
                        int UsedEndRow = sourceWorksheet.GetUsedCellRange(true).LastRowIndex + 1;
                        int totalRows = UsedEndRow - startRow;
                        int n = totalRows / maxRow + (totalRows % maxRow == 0 ? 0 : 1);
                        for (int q = 0; q < n; q++)
                        {
                            int copyFrom = q * maxRow + startRow;
                            int copyRowCount = Math.Min(maxRow, UsedEndRow - copyFrom);
                            var templateFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));

                            var templateWorksheet = templateFile.Worksheets[0];
                            foreach (var item in rowDataCopies)
                            {
                                DataCopy(item, sourceWorksheet, templateWorksheet, copyFrom, copyRowCount);
                            }
                            foreach (var item in cellDataCopies)
                            {
                                DataCopy(item, sourceWorksheet, templateWorksheet, 0, 0);
                            }
                            templateWorksheet.CalculateMaxUsedColumns();
                            // Paged files are named as in Split, without dwdm.
                            string fileName = string.Format("{0}_{1}_{2}", sign, target.Name, q);
                            ExcelAfterSplitItem excelAfterSplitItem = new ExcelAfterSplitItem { Name = sign, FileName = fileName, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}.xlsx", UserContext.Instance.CurrentYear, fileName)) };
                            result.Add(excelAfterSplitItem);
                            SetPrintOption(templateWorksheet);
                            AddFooterHeader(templateWorksheet, total, printTime);
                            templateFile.Save(excelAfterSplitItem.FilePath, SaveOptions.XlsxDefault);

                            if (hasPageCopy)
                            {
                                total++;
                            }
                            ExcelSpliterToken token = new ExcelSpliterToken();
                            token.Item = excelAfterSplitItem;
                            if (tokenHandler != null)
                            {
                                tokenHandler(token);
                                if (token.Cancel)
                                {
                                    return result;
                                }
                            }
                        }


                        if (n == 0)//如果为0 那么 印张为空
                        {
                            // Unlike Split, the empty page's name ends with dwdm.
                            string emptyFileName = string.Format("{0}_{1}_{2}", sign, target.Name, dwdm);
                            // dwdm appears twice in the path: sign "R1", target "T", dwdm "D" and
                            // year 2020 give FileName "R1_T_D" and file 2020_R1_T_D_D.xlsx.
                            ExcelAfterSplitItem emptyExcelAfterSplitItem = new ExcelAfterSplitItem { Name = sign, FileName = emptyFileName, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}_{2}.xlsx", UserContext.Instance.CurrentYear, emptyFileName, dwdm)) };
                            result.Add(emptyExcelAfterSplitItem);

                            var emptyTemplateFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));
                            var emptyTemplateWorksheet = emptyTemplateFile.Worksheets[0];
                            foreach (var item in cellDataCopies)
                            {
                                DataCopy(item, sourceWorksheet, emptyTemplateWorksheet, 0, 0);
                            }

                            SetPrintOption(emptyTemplateWorksheet);
                            AddFooterHeader(emptyTemplateWorksheet, total, printTime);
                            emptyTemplateFile.Save(emptyExcelAfterSplitItem.FilePath, SaveOptions.XlsxDefault);

                            if (hasPageCopy)
                            {
                                total++;
                            }
                            ExcelSpliterToken emptyToken = new ExcelSpliterToken();
                            emptyToken.Item = emptyExcelAfterSplitItem;
                            if (tokenHandler != null)
                            {
                                tokenHandler(emptyToken);
                                if (emptyToken.Cancel)
                                {
                                    return result;
                                }
                            }

                        }
                        break;
                    case SpliterItemOption.RowsFixed:
                        var templateFixedFile = ExcelFile.Load(Path.Combine(string.Format(Beldevo.Year_2020_Rep.ExcelSpliter.ExcelSpliterConfigReader.ConfigXMLFolder, year, PrintConfigManager.HorizontalPrintConfig.PaperType.ToString()), target.ExcelPath));
                        var templateFixedWorksheet = templateFixedFile.Worksheets[0];
                        var cellDataCopies2 = target.DataCopies.FindAll(itor => itor.Option == SpliterDataCopyOption.Cell || itor.Option == SpliterDataCopyOption.Range);
                        foreach (var item in cellDataCopies2)
                        {
                            DataCopy(item, sourceWorksheet, templateFixedWorksheet, 0, 0);
                        }
                        // Same naming as the empty page, so a RowsFixed file and an empty page for
                        // the same target would share one path.
                        string fileName2 = string.Format("{0}_{1}_{2}", sign, target.Name, dwdm);
                        ExcelAfterSplitItem excelAfterSplitItem2 = new ExcelAfterSplitItem { Name = sign, FileName = fileName2, FilePath = Path.Combine(saveFolder, string.Format("{0}_{1}_{2}.xlsx", UserContext.Instance.CurrentYear, fileName2, dwdm)) };
                        result.Add(excelAfterSplitItem2);
                        SetPrintOption(templateFixedWorksheet);
                        AddFooterHeader(templateFixedWorksheet, total, printTime);
                        templateFixedFile.Save(excelAfterSplitItem2.FilePath, SaveOptions.XlsxDefault);

                        if (hasPageCopy)
                        {
                            total++;
                        }
                        ExcelSpliterToken token2 = new ExcelSpliterToken();
                        token2.Item = excelAfterSplitItem2;
                        if (tokenHandler != null)
                        {
                            tokenHandler(token2);
                            if (token2.Cancel)
                            {
                                return result;
                            }
                        }
                        break;
                }
            }

            // The list holds every file written, in order, across all targets.
            return result;
        }
    }
}
