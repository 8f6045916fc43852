/*
 * A window with two settings views: once it has loaded, hengxiang edits the horizontal config and
 * shuxiang the vertical one. Pressing OK in either view saves both configs through
 * PrintConfigManager.Save.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    /// 打印设置对话框
    /// </summary>
    public partial class PrintConfigSeiingDialog : Window
    {
        public PrintConfigSeiingDialog()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PrintConfigSeiingDialog_Loaded);
            hengxiang.OnOKHandler += new Action<object, PrinterConfig>(hengxiang_OnOKHandler);
            // Both views share one handler, which ignores the config argument. Each view has
            // already changed the manager's own config object in place, so saving the manager's
            // slots is enough.
            shuxiang.OnOKHandler += new Action<object, PrinterConfig>(hengxiang_OnOKHandler);

        }

        void hengxiang_OnOKHandler(object arg1, PrinterConfig arg2)
        {
            PrintConfigManager.Save();
        }


        private void PrintConfigSeiingDialog_Loaded(object sender, RoutedEventArgs e)
        {
            hengxiang.Load(PrintConfigManager.HorizontalPrintConfig);
            shuxiang.Load(PrintConfigManager.VerticalPrintConfig);
        }
    }
}
