/*
 * Describes one splitter item bound from XML: a name attribute, an option attribute and a list of
 * target elements inside a targets element. Setting Name also fills Names by splitting the text on
 * ASCII and full-width commas, semicolons and colons, and on spaces. Empty pieces are dropped.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Model
{
    [Serializable]
    public class ModelSpliterItem
    {

        private string _Name;
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                // A null or empty name leaves Names as it was. A name like "a，b; c" gives the
                // three names a, b and c.
                if (!string.IsNullOrEmpty(value))
                {
                    //Name使用逗号分割
                    Names = value.Split(new char[] { ',', '，', ';', '；', ':', '：', ' ',}, StringSplitOptions.RemoveEmptyEntries);
                }
            }
        }

        private string[] _Names;
        /// <summary>
        /// 分割后的名称
        /// </summary>
        public string[] Names
        {
            get { return _Names; }
            set { _Names = value; }
        }

        private SpliterItemOption _Option;
        /// <summary>
        /// 选项
        /// </summary>
        [XmlAttribute("option")]
        public SpliterItemOption Option
        {
            get { return _Option; }
            set { _Option = value; }
        }


        private List<ModelSpliterTarget> _Targets;
        [XmlArray("targets")]
        [XmlArrayItem("target")]
        public List<ModelSpliterTarget> Targets
        {
            get { return _Targets; }
            set { _Targets = value; }
        }
    }
}
