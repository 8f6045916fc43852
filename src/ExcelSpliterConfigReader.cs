/*
 * Loads the splitter settings for one year from spliter.xml and turns them into a
 * ModelSpliterConfig. The file sits in a folder under the application directory, chosen by the
 * year and by the paper type of the horizontal print settings.
 */
using Beldevo.Year_2020_Rep.ExcelSpliter.Model;
using Beldevo.Year_2020_Rep.Unity;
using System;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    ///excelspliter 工具的 main Config 读取类
    /// </summary>
    public class ExcelSpliterConfigReader
    {
        /// <summary>
        /// xml文件的带{0}的全路径
        /// </summary>
        public static string ConfigXMLPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Reports/{0}/{1}/spliter.xml");
        /// <summary>
        /// xml文件的父文件夹的带{0}的全路径
        /// </summary>
        public static string ConfigXMLFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Reports/{0}/{1}/");
        /// <summary>
        /// 读取xml
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static ModelSpliterConfig ReadReport(int year)
        {
            // The second path segment is the horizontal paper type's enum name, so year 2020 with
            // A4 reads Reports/2020/A4/spliter.xml. Touching PrintConfigManager here runs its
            // static constructor first, which loads printconfig.ini.
            var file = System.IO.File.ReadAllText(string.Format(ConfigXMLPath,year,PrintConfigManager.HorizontalPrintConfig.PaperType.ToString() ));
            return XmlSerializerHelper.XmlToObject<ModelSpliterConfig>(file ,null);
        }
    }
}
