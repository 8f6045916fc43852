/*
 * Sends a GemBox ExcelFile to a printer and copies PrinterConfig settings onto each worksheet's
 * print options. Print and PrintExcelFile fall back to the static default printer name when the
 * config's name is null or empty, and PrintExcelFile also asks for the entire file. SetPrintConfig
 * does not print, so it must run before one of the print methods for its settings to take effect.
 */
using GemBox.Spreadsheet;
using System.Printing;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    public class PrinterHelper
    {
        #region 打印到制定打印机

        /// <summary>
        /// 打印指定excelFile到指定打印机
        /// 未指定打印机名称时打印到默认的打印机
        /// 建议当使用此功能时不要过多的对excleFile的打印设置进行更改，避免造成未知效果
        /// </summary>
        public static void Print(PrinterConfig printConfig, ExcelFile excelFile)
        {
            // If both the configured and default names are empty, the empty string is passed on to
            // GemBox.
            excelFile.Print(string.IsNullOrEmpty(printConfig.PrinterName) ? PrinterConfig.GlobalDefaultPrintName : printConfig.PrinterName);
        }

        public static void PrintExcelFile(PrinterConfig printConfig, ExcelFile excelFile)
        {
            excelFile.Print
                (
                    string.IsNullOrEmpty(printConfig.PrinterName) ? PrinterConfig.GlobalDefaultPrintName : printConfig.PrinterName
                    ,new PrintOptions()
                    {
                        SelectionType = SelectionType.EntireFile,
                    }
                );
        }

        #endregion

        #region 设置打印效果

        /// <summary>
        /// 设置打印效果，除printerName属性之外
        /// </summary>
        /// <param name="printerConfig"></param>
        /// <param name="excelFile"></param>
        public static void SetPrintConfig(PrinterConfig printerConfig, ExcelFile excelFile)
        {
            // Every worksheet in the file gets the same settings.
            foreach (var worksheet in excelFile.Worksheets)
            {
                SetPrintConfig(printerConfig, worksheet);
            }
        }

        public static void SetPrintConfig(PrinterConfig printerConfig, ExcelWorksheet activeWorkSheet)
        {
            //打印效果设置
            activeWorkSheet.ViewOptions.ShowGridLines = false;
            // Gridlines are hidden both on screen and in print, whatever the config holds.
            ExcelPrintOptions options = activeWorkSheet.PrintOptions;
            options.PaperType = printerConfig.PaperType;
            options.PrintGridlines = false;
            options.HeaderMargin = 0.2;
            options.FooterMargin = 0.2;
            options.TopMargin = printerConfig.TopMargin;
            options.LeftMargin = printerConfig.LeftMargin;
            options.RightMargin = printerConfig.RightMargin;
            // The bottom margin includes the 0.2 footer margin; for example, a configured 0.5
            // becomes 0.7.
            options.BottomMargin = printerConfig.BottomMargin + options.FooterMargin;
            options.Portrait = !printerConfig.Landscape;
            options.HorizontalCentered = true;

            // A fixed scale turns off all fitting and sets the scaling factor; for example,
            // PrintScale 80 applies whatever the fit flags say. Without a scale, each fit flag
            // becomes a limit of 1 page or 0 for no limit, and FitToPage is turned on.
            if (null != printerConfig.PrintScale)
            {
                options.FitToPage = false;
                options.FitWorksheetHeightToPages = 0;
                options.FitWorksheetWidthToPages = 0;
                options.AutomaticPageBreakScalingFactor = printerConfig.PrintScale.Value;
            }
            else
            {
                options.FitWorksheetHeightToPages = printerConfig.FitWorksheetHeightToPages ? 1 : 0;
                options.FitWorksheetWidthToPages = printerConfig.FitWorksheetWidthToPages ? 1 : 0;
                options.FitToPage = true;
            }
        }

        #endregion
    }
}
