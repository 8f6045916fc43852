/*
 * Describes one copy step and maps its option, source and target range strings, row and column
 * counts and merge choice to XML attributes. Setting From or To also builds a ModelSpliterRange
 * from the same string and stores it in FromRange or ToRange. Those two range properties are left
 * out of the XML, so after deserialization they are filled only for attributes that were present
 * and otherwise stay null. Assigning FromRange or ToRange directly does not change the string that
 * gets serialized.
 */
using System;
using System.Xml.Serialization;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Model
{
    /// <summary>
    /// 数据复制
    /// </summary>
    [Serializable]
    public class ModelSpliterDataCopy
    {
        /// <summary>
        /// 复制的类型
        /// </summary>
        private SpliterDataCopyOption _Option;
        /// <summary>
        /// 复制的来源
        /// </summary>
        private string _From;
        /// <summary>
        /// 复制的来源 使用的范围
        /// </summary>
        private ModelSpliterRange _FromRange;
        /// <summary>
        /// 复制的目的地
        /// </summary>
        private string _To;
        /// <summary>
        /// 复制的目的地 使用的范围
        /// </summary>
        private ModelSpliterRange _ToRange;
        /// <summary>
        /// 复制的数量
        /// 当需要复制整行或整列时使用
        /// </summary>
        private int _RowCount;
        /// <summary>
        /// Column counterpart of the row count; like RowCount it stays 0 when its attribute is
        /// absent.
        /// </summary>
        private int _ColumnCount;
        /// <summary>
        /// 粘贴时是否自动合并单元格
        /// </summary>
        private SpliterDataCopyRowsMergeOption _RowsMergeOption;

        /// <summary>
        /// 复制的类型
        /// </summary>
        [XmlAttribute("option")]
        public SpliterDataCopyOption Option
        {
            get { return _Option; }
            set { _Option = value; }
        }
        /// <summary>
        /// 复制的来源
        /// </summary>
        [XmlAttribute("from-range")]
        public string From
        {
            get { return _From; }
            set 
            { 
                _From = value;
                // The string is parsed on every assignment, including during deserialization, so
                // whatever the ModelSpliterRange constructor does with a null or malformed string
                // happens here.
                FromRange = new ModelSpliterRange(_From);
            }
        }

        /// <summary>
        /// 复制的来源 使用的范围
        /// </summary>
        [XmlIgnore]
        public ModelSpliterRange FromRange
        {
            get { return _FromRange; }
            set { _FromRange = value; }
        }

        /// <summary>
        /// 复制的目的地
        /// </summary>
        [XmlAttribute("to-range")]
        public string To
        {
            get { return _To; }
            set 
            {
                _To = value;
                // Reads the property getter, which returns the value just stored, so this matches
                // the From setter.
                ToRange = new ModelSpliterRange(To);
            }
        }

        /// <summary>
        /// 复制的目的地 使用的范围
        /// </summary>
        [XmlIgnore]
        public ModelSpliterRange ToRange
        {
            get { return _ToRange; }
            set { _ToRange = value; }
        }
        /// <summary>
        /// 复制的列数或行数
        /// </summary>
        [XmlAttribute("row-count")]
        public int RowCount
        {
            get { return _RowCount; }
            set { _RowCount = value; }
        }
        [XmlAttribute("column-count")]
        public int ColumnCount
        {
            get { return _ColumnCount; }
            set { _ColumnCount = value; }
        }

        /// <summary>
        /// 粘贴时是否自动合并单元格
        /// </summary>
        [XmlAttribute("merge")]
        public SpliterDataCopyRowsMergeOption RowsMergeOption
        {
            get { return _RowsMergeOption; }
            set { _RowsMergeOption = value; }
        }
    }
}
