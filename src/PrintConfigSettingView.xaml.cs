/*
 * Edits one PrinterConfig in a form. Load takes the config object and fills the printer, paper,
 * scale, orientation and margin controls from it. OK checks the input, writes the values back into
 * that same object and then raises OnOKHandler. Paper choice is limited to A3 and A4; the nested
 * PaperTypeEx gives each one's size in inches for the margin check. A fixed scale and fit-to-page
 * exclude each other: a ticked fit box disables the scale spin, and OK stores either a scale with
 * both fit flags off or a null scale with the fit flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using GemBox.Spreadsheet;
using Beldevo.Year_2020_Rep.Unity;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    /// 打印设置
    /// </summary>
    public partial class PrintConfigSettingView : UserControl
    {
        /// <summary>
        /// The caller's own object, set by Load. OK changes it in place, so the owner sees the
        /// edits even without handling the event.
        /// </summary>
        private PrinterConfig currentPrintConfig;
        /// <summary>
        /// Set once every control is filled, so FitCheckBox_Changed does nothing while the first
        /// Load sets the check boxes.
        /// </summary>
        private bool _isinitilized;
        public PrintConfigSettingView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Window_PrintConfig_Loaded);
        }

        private void Window_PrintConfig_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Raised only after OK has passed the margin check and updated the config. The second
        /// argument is that same config object.
        /// </summary>
        public event Action<object, PrinterConfig> OnOKHandler;
        /// <summary>
        /// 加载打印配置
        /// </summary>
        /// <param name="printerConfig"></param>
        public void Load(PrinterConfig printerConfig)
        {
            this.currentPrintConfig = printerConfig;
            InitilizeControls();
        }
        private void InitilizeControls()
        {
            InitilizePrinterName();
            InitilizePaperSize();
            InitilizePrintScale();
            InitilizePaperOrientation();
            InitilizePaperMargin();
            _isinitilized = true;
        }


        /// <summary>
        /// 填充纸张边距
        /// </summary>
        private void InitilizePaperMargin()
        {
            this.spinLeft.Text = Convert.ToDecimal(this.currentPrintConfig.LeftMargin).ToString();
            this.spinRight.Text = Convert.ToDecimal(this.currentPrintConfig.RightMargin).ToString();
            this.spinTop.Text = Convert.ToDecimal(this.currentPrintConfig.TopMargin).ToString();
            this.spinBottom.Text = Convert.ToDecimal(this.currentPrintConfig.BottomMargin).ToString();
        }
        /// <summary>
        /// 填充页面方向
        /// </summary>
        private void InitilizePaperOrientation()
        {
            
            // OK reads only radioHeng, so portrait means radioHeng is not checked.
            if (this.currentPrintConfig.Landscape)
            {
                radioHeng.IsChecked = true;
            }
            else radioZong.IsChecked = true;
        }


        private void InitilizePrintScale()
        {
            int? printscle = this.currentPrintConfig.PrintScale;
            // A fixed scale takes priority: both fit boxes are cleared and the spin is enabled, so
            // a scale of 80 shows 80 with no fit box ticked. A null scale disables the spin and
            // shows the stored fit flags.
            if (printscle != null)
            {
                this.chbFitHeight.IsChecked = false;
                this.chbFitWidth.IsChecked = false;
                this.spinPrintScale.Text = printscle.Value.ToString();
                this.spinPrintScale.IsEnabled = true;
            }
            else
            {
                this.spinPrintScale.IsEnabled = false;
                this.chbFitHeight.IsChecked = this.currentPrintConfig.FitWorksheetHeightToPages;
                this.chbFitWidth.IsChecked = this.currentPrintConfig.FitWorksheetWidthToPages;
            }

        }
        /// <summary>
        /// 依据配置填充纸张大小
        /// </summary>
        private void InitilizePaperSize()
        {
            // Only A3 and A4 are offered, although PaperTypeEx holds sizes for more media.
            List<PaperTypeEx> liSource = new List<PaperTypeEx>() 
            {
                new PaperTypeEx(){ Name="A3",PaperType=GemBox.Spreadsheet.PaperType.A3, PageMediaSizeName= System.Printing.PageMediaSizeName.ISOA3},
                new PaperTypeEx(){ Name="A4",PaperType=GemBox.Spreadsheet.PaperType.A4, PageMediaSizeName= System.Printing.PageMediaSizeName.ISOA4},
            };
            cmbPaperSize.ItemsSource = liSource;
            GemBox.Spreadsheet.PaperType curPaperType = this.currentPrintConfig.PaperType;
            var indexOfCurPaperType = liSource.FindIndex(item => item.PaperType == curPaperType);
            // A paper type that is not in the list falls back to the first entry, A3, and pressing
            // OK then stores A3.
            if (indexOfCurPaperType == -1)
            {
                cmbPaperSize.SelectedIndex = 0;
            }
            else
            {
                cmbPaperSize.SelectedIndex = indexOfCurPaperType;
            }
        }

        /// <summary>
        /// Pairs a spreadsheet paper type with a print media name, and gives that media's size for
        /// the margin check in OK.
        /// </summary>
        class PaperTypeEx
        {
            /// <summary>
            /// 尺寸（英寸）
            /// </summary>
            private static Dictionary<System.Printing.PageMediaSizeName, Tuple<double, double>> PageMediaSizeDic;
            /// <summary>
            /// Each entry is width then height, in inches, for the portrait page. GetPageMediaSize
            /// throws for any media name missing from this table.
            /// </summary>
            static PaperTypeEx()
            {
                PageMediaSizeDic = new Dictionary<PageMediaSizeName, Tuple<double,double>>();

                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOA3, new Tuple<double,double>(11.69, 16.54));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOA4, new Tuple<double, double>(8.27, 11.69));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOA5, new Tuple<double, double>(5.83, 8.27));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOA6, new Tuple<double, double>(4.13, 5.83));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOB4, new Tuple<double, double>(7.17, 10.12));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOB5Extra, new Tuple<double, double>(6.93, 9.84));

                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.NorthAmericaLetter, new Tuple<double, double>(8.5, 11));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.NorthAmericaLegal, new Tuple<double, double>(8.5, 14));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.NorthAmericaExecutive, new Tuple<double, double>(7.25, 10.5));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.NorthAmerica11x17, new Tuple<double, double>(11, 17));

                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISODLEnvelope, new Tuple<double, double>(4.33, 8.66));
                PageMediaSizeDic.Add(System.Printing.PageMediaSizeName.ISOC5Envelope, new Tuple<double, double>(6.38, 9.02));
                
            }


            public string Name { get; set; }
            public PaperType PaperType { get; set; }

            public PageMediaSizeName PageMediaSizeName { get; set; }

            public PageMediaSize GetPageMediaSize()
            {
                var t = PageMediaSizeDic[this.PageMediaSizeName];
                // OK compares margins with these inch values; for example portrait A4 allows left
                // plus right margins up to 8.27.
                return new PageMediaSize(PageMediaSizeName,t.Item1,t.Item2);
            }
        }

        /// <summary>
        /// 填充打印机名称
        /// </summary>
        private void InitilizePrinterName()
        {
            // Lists every queue on the local print server by its full name. The stored printer is
            // selected only on an exact, case-sensitive match.
            System.Printing.LocalPrintServer print = new LocalPrintServer();
            var enums = from item in print.GetAllPrintQueues()
                        select item.FullName;
            var printers = enums.ToList();
            this.cmboxPrinterNameList.ItemsSource = printers;
            string currentPrinterName = this.currentPrintConfig.PrinterName;
            if (!string.IsNullOrEmpty(currentPrinterName))
            {
                var index = printers.IndexOf(currentPrinterName);
                // A printer name not found in the list leaves nothing selected, so OK asks the
                // user to choose a printer.
                if (index >= 0)
                {
                    cmboxPrinterNameList.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Writes the form into the config in a fixed order: printer, paper, scale or fit,
        /// orientation, then the margins once the size check passes. If the margin check fails, the
        /// earlier fields have already changed in the config object, but the event is not raised.
        /// </summary>
        private void OK(object sender, RoutedEventArgs e)
        {

            if (this.cmboxPrinterNameList == null
                || this.cmboxPrinterNameList.SelectedValue == null)
            {
                MessageBox.Show("请选择打印机！");
                return;
            }
            this.currentPrintConfig.PrinterName = this.cmboxPrinterNameList.SelectedValue.ToString();

            // Never null after Load, because InitilizePaperSize always selects an entry.
            var selectdPaperType = (this.cmbPaperSize.SelectedItem as PaperTypeEx);
            this.currentPrintConfig.PaperType = selectdPaperType.PaperType;

            // The enabled state of the spin, not its text, decides the mode. In scale mode the
            // spin text must parse as an integer.
            if (this.spinPrintScale.IsEnabled)
            {
                this.currentPrintConfig.PrintScale = Convert.ToInt32(this.spinPrintScale.Text);

                this.currentPrintConfig.FitWorksheetHeightToPages = false;
                this.currentPrintConfig.FitWorksheetWidthToPages = false;
            }
            else
            {
                this.currentPrintConfig.PrintScale = null;
                this.currentPrintConfig.FitWorksheetHeightToPages = this.chbFitHeight.IsChecked.Value;
                this.currentPrintConfig.FitWorksheetWidthToPages = this.chbFitWidth.IsChecked.Value;
            }
            this.currentPrintConfig.Landscape = this.radioHeng.IsChecked.Value;

            var paper = selectdPaperType.GetPageMediaSize();

            // Landscape turns the paper, so its width is the paper's portrait height.
            var paperWidth = this.currentPrintConfig.Landscape ? paper.Height.Value : paper.Width.Value;
            var paperHeight = this.currentPrintConfig.Landscape ? paper.Width.Value : paper.Height.Value;
            // Margins use inches, the same unit as the paper sizes.
            var left = Convert.ToDouble(this.spinLeft.Text);
            var right = Convert.ToDouble(this.spinRight.Text);
            var top = Convert.ToDouble(this.spinTop.Text);
            var bottom = Convert.ToDouble(this.spinBottom.Text);
            // Margins are compared against the width and height of the page as oriented; for
            // example portrait A4 allows top plus bottom margins up to 11.69.
            if (left > paperWidth || right > paperWidth || ((left + right) > paperWidth)
                || top > paperHeight || bottom > paperHeight || ((top + bottom) > paperHeight))
            {
                MessageBox.Show(string.Format("边距设置超过了纸张大小。纸张宽：{0}，高：{1}（单位：英寸）。", paperWidth, paperHeight));
                return;
            }

            // Margins are stored only after they pass the size check.
            this.currentPrintConfig.LeftMargin = left;
            this.currentPrintConfig.RightMargin = right;
            this.currentPrintConfig.TopMargin = top;
            this.currentPrintConfig.BottomMargin = bottom;
            // The handler runs before the confirmation box. The box is shown after any validated
            // OK, whether or not the handler wrote the file.
            if (OnOKHandler != null)
            {
                OnOKHandler.Invoke(this, currentPrintConfig);
            }
            MessageBox.Show("设置已保存");

        }





        private void Cancel(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Ticking either fit box switches to fit mode and disables the scale spin. Clearing both
        /// boxes enables the spin again.
        /// </summary>
        private void FitCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (!this._isinitilized) return;
            if (this.chbFitHeight.IsChecked.Value || this.chbFitWidth.IsChecked.Value)
            {
                this.spinPrintScale.IsEnabled = false;
            }
            else
            {
                this.spinPrintScale.IsEnabled = true;
            }
        }
    }
}
