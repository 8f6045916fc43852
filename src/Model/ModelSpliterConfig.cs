/*
 * XML root for a configuration, mapping Items to an items element with one item child per entry;
 * Items stays null until it is assigned or deserialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Model
{
    /// <summary>
    /// 拆分器配置文件
    /// </summary>
    [XmlRoot("root")]
    public class ModelSpliterConfig
    {
        private List<ModelSpliterItem> _Items;

        [XmlArray("items")]
        [XmlArrayItem("item")]
        public List<ModelSpliterItem> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }
    }
}
