/*
 * Holds print settings seeded from the machine's default print queue. The static constructor reads
 * that queue's full name once per process; if this fails, the error is logged and the name becomes
 * empty. Each new instance starts with that name and Letter paper, with zero margins, no scale and
 * all flags false until set.
 */
using System;
using System.Printing;
using GemBox.Spreadsheet;
using log4net;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    /// 打印设置
    /// </summary>
    public class PrinterConfig
    {
        private static ILog log;
        private static string _GlobalDefaultPrintName;

        static PrinterConfig()
        {
            log = LogManager.GetLogger(typeof(PrinterConfig));
            try
            {
                PrintQueue defaultQueue = LocalPrintServer.GetDefaultPrintQueue();
                // Read once, so a later change to the system default is not seen unless
                // GlobalDefaultPrintName is assigned again.
                GlobalDefaultPrintName = defaultQueue.FullName;
            }
            catch (Exception ex)
            {
                GlobalDefaultPrintName = string.Empty;
                log.Error("获取默认打印机失败", ex);
            }
        }

        private string _printerName = string.Empty;

        public PrinterConfig()
        {
            // The name is copied at construction, so changing GlobalDefaultPrintName later does
            // not affect existing instances.
            PrinterName = GlobalDefaultPrintName;
            PaperType = PaperType.Letter;
        }

        /// <summary>
        /// 系统默认打印机名称
        /// </summary>
        public static string GlobalDefaultPrintName
        {
            get { return _GlobalDefaultPrintName; }
            set { _GlobalDefaultPrintName = value; }
        }

        public string PrinterName
        {
            get { return _printerName; }
            set { _printerName = value; }
        }

        public PaperType PaperType { get; set; }

        /// <summary>
        /// 打印缩放比例，为空时按页面适应
        /// </summary>
        public int? PrintScale { get; set; }

        /// <summary>
        /// Used only when PrintScale is null, in which case PrinterHelper turns each of these two
        /// flags into a one-page limit of 1 or no limit of 0.
        /// </summary>
        public bool FitWorksheetHeightToPages { get; set; }

        public bool FitWorksheetWidthToPages { get; set; }

        public bool Landscape { get; set; }

        public double LeftMargin { get; set; }

        public double TopMargin { get; set; }

        public double RightMargin { get; set; }

        public double BottomMargin { get; set; }

        public bool PrintDate { get; set; }

        public bool PrintPageNumber { get; set; }

        public bool IsKongBiaoPrint { get; set; }
    }

    public static class PrinterConfigExtensionMethod
    {
        public static PrintQueueCollection GetAllPrintQueues(this LocalPrintServer server)
        {
            // Asks for connection queues and local queues together, so shared printers are listed
            // alongside local ones.
            EnumeratedPrintQueueTypes[] queueTypes = new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Local };
            return server.GetPrintQueues(queueTypes);
        }
    }
}
