/*
 * Keeps two process-wide printer settings, one for horizontal and one for vertical printing, which
 * the static constructor loads once from printconfig.ini in the application folder. Despite its
 * extension the file is XML: ReadXml walks its PrinterConfig elements and puts each one into the
 * horizontal or the vertical slot by its Name attribute. Init then gives A4 defaults to any slot
 * still empty. Callers change the returned objects directly and call Save, which writes both slots
 * back as PrinterConfig elements under a Root element. Both loading and saving copy each slot's
 * paper type name into UserContext.
 */
using log4net;
using System;
using System.Xml;
using System.Xml.Schema;
using Beldevo.Year_2020_Rep.Configuration;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    /// 打印机配置管理器
    /// </summary>
    public class PrintConfigManager
    {
        /// <summary>
        /// The static constructor reads this path and Save writes it, so loading and saving use the
        /// same file.
        /// </summary>
        private static string path = System.IO.Path.Combine( AppDomain.CurrentDomain.BaseDirectory ,"printconfig.ini");
        private static ILog log = LogManager.GetLogger(typeof(PrintConfigManager));
        /// <summary>
        /// Working holder for the element being parsed. After loading, it refers to the last
        /// PrinterConfig read, which one of the two public slots also holds.
        /// </summary>
        private static PrinterConfig printerConfig;
        /// <summary>
        /// Runs once, before any static member is first used. If the file is missing, reading is
        /// skipped and both slots get Init's defaults.
        /// </summary>
        static PrintConfigManager()
        {
            if (System.IO.File.Exists(path))
                ReadXml(path);
            // Must come after ReadXml, because Init fills only the slots that reading left null. A
            // file with only a horizontal entry keeps that entry and gets a default vertical one.
            Init();
        }
        private static PrinterConfig _HorizontalPrintConfig;
        /// <summary>
        /// 横向打印参数
        /// </summary>
        public static PrinterConfig HorizontalPrintConfig
        {
            get { return _HorizontalPrintConfig; }
            set { _HorizontalPrintConfig = value; }
        }
        private static PrinterConfig _VerticalPrintConfig;

        /// <summary>
        /// Slot for entries whose Name is anything other than horizontal.
        /// </summary>
        public static PrinterConfig VerticalPrintConfig
        {
            get { return _VerticalPrintConfig; }
            set { _VerticalPrintConfig = value; }
        }


        #region 从Xml文件中读取打印设置
        /// <summary>
        /// Each matching element gets a new PrinterConfig, and any attribute it lacks leaves that
        /// property at the PrinterConfig default. A parse error ends the loop: slots already
        /// assigned keep their values, and the rest fall to Init.
        /// </summary>
        private static void ReadXml(string file)
        {
            var settings = new XmlReaderSettings();
            // DTDs are refused and no validation is done, so the handler below only logs what the
            // reader reports.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.ValidationType = ValidationType.None;
            settings.ValidationEventHandler +=
                new ValidationEventHandler(Settings_ValidationEventHandler);

            // Declared outside the loop, so an element without a Name attribute reuses the
            // previous element's name and goes to the same slot. On the first element a missing
            // Name stays empty, which selects the vertical slot.
            string nameStr= string.Empty;
            using (XmlReader reader = XmlReader.Create(file, settings))
            {
                try
                {
                    while (reader.Read())
                    {
                        // The name match ignores case, so an element spelled printerconfig is read
                        // as well.
                        if (!string.IsNullOrEmpty(reader.LocalName) &&
                        string.Compare(reader.LocalName, "PrinterConfig", true) == 0)
                        {
                            printerConfig = new PrinterConfig();
                            if (reader.GetAttribute("Name") != null)
                                nameStr = reader.GetAttribute("Name");

                            if (reader.GetAttribute("PrinterName") != null)
                                printerConfig.PrinterName = reader.GetAttribute("PrinterName");

                            if (reader.GetAttribute("FitWorksheetWidthToPages") != null)
                                printerConfig.FitWorksheetWidthToPages = bool.Parse(reader.GetAttribute("FitWorksheetWidthToPages"));

                            if (reader.GetAttribute("FitWorksheetHeightToPages") != null)
                                printerConfig.FitWorksheetHeightToPages = bool.Parse(reader.GetAttribute("FitWorksheetHeightToPages"));

                            if (reader.GetAttribute("Landscape") != null)
                                printerConfig.Landscape = bool.Parse(reader.GetAttribute("Landscape"));
                            if (reader.GetAttribute("TopMargin") != null)
                                printerConfig.TopMargin = double.Parse(reader.GetAttribute("TopMargin"));
                            if (reader.GetAttribute("LeftMargin") != null)
                                printerConfig.LeftMargin = double.Parse(reader.GetAttribute("LeftMargin"));
                            if (reader.GetAttribute("BottomMargin") != null)
                                printerConfig.BottomMargin = double.Parse(reader.GetAttribute("BottomMargin"));
                            if (reader.GetAttribute("RightMargin") != null)
                                printerConfig.RightMargin = double.Parse(reader.GetAttribute("RightMargin"));
                            // Stored as the enum's integer value, which is how
                            // PrinterConfigToXmlElement writes it.
                            if (reader.GetAttribute("PaperType") != null)
                                printerConfig.PaperType = (GemBox.Spreadsheet.PaperType)int.Parse(reader.GetAttribute("PaperType"));

                            if (reader.GetAttribute("PrintScale") != null)
                            {
                                int printScale = int.Parse(reader.GetAttribute("PrintScale"));
                                // Zero or a negative number means no fixed scale. "80" gives a
                                // scale of 80, while "0", or the "-1" that Save writes for no
                                // scale, gives null.
                                if (printScale > 0)
                                    printerConfig.PrintScale = printScale;
                                else printerConfig.PrintScale = null;
                            }

                            if (reader.GetAttribute("IsKongBiaoPrint") != null)
                                printerConfig.IsKongBiaoPrint = bool.Parse(reader.GetAttribute("IsKongBiaoPrint"));

                            if (reader.GetAttribute("PrintDate") != null)
                                printerConfig.PrintDate = bool.Parse(reader.GetAttribute("PrintDate"));
                            if (reader.GetAttribute("PrintPageNumber") != null)
                                printerConfig.PrintPageNumber = bool.Parse(reader.GetAttribute("PrintPageNumber"));

                            // Case-insensitive, so "Horizontal" also goes to the horizontal slot.
                            // Every other value, including an empty one, goes to the vertical
                            // slot.
                            if (string.Compare(nameStr, "horizontal", true) == 0)//横向
                            {
                                HorizontalPrintConfig = printerConfig;
                                UserContext.Instance.HorizontalPaperType = printerConfig.PaperType.ToString();
                            }
                            else { 
                               VerticalPrintConfig = printerConfig;
                               UserContext.Instance.VerticalPaperType = printerConfig.PaperType.ToString();
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Logged and not rethrown, so a malformed file does not fail the static
                    // constructor. Elements after the failing one are not read.
                    log.Error("异常" + exc.Message, exc);
                }
            }
        }




        /// <summary>
        /// Only logs the message; reading goes on.
        /// </summary>
        private static void Settings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            log.Error(e.Message);

        }
        #endregion


        /// <summary>
        /// 把当前设置保存到printconfig.ini
        /// </summary>
        public static void Save()
        {
            // Writes both slots at once. If either slot has no printer name, nothing is written.
            SaveToXml(path);

        }
        private static void SaveToXml(string file)
        {
            // Both configs must name a printer because both go into the one file. When this check
            // fails, the file on disk keeps its old contents.
            if (string.IsNullOrEmpty(HorizontalPrintConfig.PrinterName) || string.IsNullOrEmpty(VerticalPrintConfig.PrinterName))
            {
                System.Windows.MessageBox.Show("请选择打印机之后再保存!");
                log.Error("没有打印机!");
                return;
            }
            XmlDocument xmldoc = new XmlDocument();
            XmlElement xmlroot = xmldoc.CreateElement("Root");
            xmldoc.AppendChild(xmlroot);
            // Horizontal is written before vertical. ReadXml sorts entries by their Name
            // attribute, not by their order.
            var tempElement = PrinterConfigToXmlElement(xmldoc, HorizontalPrintConfig, "horizontal");
            xmlroot.AppendChild(tempElement);

            tempElement = PrinterConfigToXmlElement(xmldoc, VerticalPrintConfig, "vertical");
            xmlroot.AppendChild(tempElement);
            // Replaces the whole file with the two elements.
            xmldoc.Save(file);

            // Reached only after the write succeeds, matching what ReadXml sets on load.
            UserContext.Instance.HorizontalPaperType = HorizontalPrintConfig.PaperType.ToString();
            UserContext.Instance.VerticalPaperType = VerticalPrintConfig.PaperType.ToString();

        }


        /// <summary>
        /// Builds a config from an element with stricter rules than ReadXml. Every listed attribute
        /// except PrinterName and PaperType is required, because GetAttribute returns an empty
        /// string for a missing attribute and Parse throws on it. IsKongBiaoPrint, PrintDate and
        /// PrintPageNumber are not read here.
        /// </summary>
        private static PrinterConfig XmlElementToPrinterConfig(XmlElement xmlElement)
        {
            PrinterConfig printerConfig = new PrinterConfig();
            if (xmlElement.HasAttribute("PrinterName"))
            {
                var s = xmlElement.GetAttribute("PrinterName");
                if (!string.IsNullOrEmpty(s))
                {
                    printerConfig.PrinterName = s;
                }
            }
            printerConfig.FitWorksheetWidthToPages = bool.Parse(xmlElement.GetAttribute("FitWorksheetWidthToPages"));
            printerConfig.FitWorksheetHeightToPages = bool.Parse(xmlElement.GetAttribute("FitWorksheetHeightToPages"));
            printerConfig.Landscape = bool.Parse(xmlElement.GetAttribute("Landscape"));
            // Unlike ReadXml, only negative values become null here. "0" stays a scale of 0, while
            // "-1" gives null.
            int printScale = int.Parse(xmlElement.GetAttribute("PrintScale"));
            if (printScale < 0)
            {
                printerConfig.PrintScale = null;
            }
            else
            {
                printerConfig.PrintScale = printScale;
            }

            printerConfig.LeftMargin = double.Parse(xmlElement.GetAttribute("LeftMargin"));

            printerConfig.TopMargin = double.Parse(xmlElement.GetAttribute("TopMargin"));

            printerConfig.RightMargin = double.Parse(xmlElement.GetAttribute("RightMargin"));

            printerConfig.BottomMargin = double.Parse(xmlElement.GetAttribute("BottomMargin"));
            // Without a PaperType attribute the PrinterConfig default stays.
            if (xmlElement.HasAttribute("PaperType"))
            {
                printerConfig.PaperType = (GemBox.Spreadsheet.PaperType)int.Parse(xmlElement.GetAttribute("PaperType"));
            }



            return printerConfig;
        }
        /// <summary>
        /// Writes every attribute that ReadXml reads, so a saved file loads back to the same
        /// values. Numbers and booleans go out with ToString and come back with Parse.
        /// </summary>
        private static XmlElement PrinterConfigToXmlElement(XmlDocument xmldoc, PrinterConfig printerConfig, string name)
        {
            XmlElement xmlElement = xmldoc.CreateElement("PrinterConfig");
            xmlElement.SetAttribute("Name", name);
            xmlElement.SetAttribute("PrinterName", printerConfig.PrinterName);

            xmlElement.SetAttribute("FitWorksheetWidthToPages", printerConfig.FitWorksheetWidthToPages.ToString());
            xmlElement.SetAttribute("FitWorksheetHeightToPages", printerConfig.FitWorksheetHeightToPages.ToString());
            xmlElement.SetAttribute("Landscape", printerConfig.Landscape.ToString());
            xmlElement.SetAttribute("LeftMargin", printerConfig.LeftMargin.ToString());
            xmlElement.SetAttribute("TopMargin", printerConfig.TopMargin.ToString());
            xmlElement.SetAttribute("RightMargin", printerConfig.RightMargin.ToString());
            xmlElement.SetAttribute("BottomMargin", printerConfig.BottomMargin.ToString());
            // Written as the integer value so that ReadXml's int parse and cast can restore it.
            xmlElement.SetAttribute("PaperType", ((int)printerConfig.PaperType).ToString());

            if (printerConfig.PrintScale != null)
            {
                xmlElement.SetAttribute("PrintScale", printerConfig.PrintScale.Value.ToString());
            }
            else
            {
                // -1 marks no fixed scale. ReadXml turns any value of 0 or less back into null.
                xmlElement.SetAttribute("PrintScale", "-1");
            }
            xmlElement.SetAttribute("IsKongBiaoPrint", printerConfig.IsKongBiaoPrint.ToString());
            xmlElement.SetAttribute("PrintDate", printerConfig.PrintDate.ToString());
            xmlElement.SetAttribute("PrintPageNumber", printerConfig.PrintPageNumber.ToString());

            return xmlElement;

        }

        /// <summary>
        /// Fills only the slots that are still null. Both defaults use A4, fit-to-page in both
        /// directions and no fixed scale. Horizontal is landscape with a 0.3 right margin; vertical
        /// is portrait with a 0.2 right margin.
        /// </summary>
        private static void Init()
        {
            if (HorizontalPrintConfig == null)
            {
                HorizontalPrintConfig = new PrinterConfig() { PaperType = GemBox.Spreadsheet.PaperType.A4, FitWorksheetHeightToPages = true, FitWorksheetWidthToPages = true, Landscape = true, LeftMargin = 0.5, RightMargin = 0.3, PrintScale = null, TopMargin = 0.5, BottomMargin = 0.2 ,IsKongBiaoPrint = true};
            }
            if (VerticalPrintConfig == null)
            {
                VerticalPrintConfig = new PrinterConfig() { PaperType = GemBox.Spreadsheet.PaperType.A4, FitWorksheetHeightToPages = true, FitWorksheetWidthToPages = true, Landscape = false, LeftMargin = 0.5, RightMargin = 0.2, PrintScale = null, TopMargin = 0.5, BottomMargin = 0.2, IsKongBiaoPrint = true };
            }
        }
    }
}
