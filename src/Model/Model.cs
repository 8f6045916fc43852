using System;
using System.Xml.Serialization;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Model
{
    /// <summary>
    /// 数据拷贝类型
    /// </summary>
    [Serializable]
    public enum SpliterDataCopyOption
    {
        /// <summary>
        /// 单元格
        /// </summary>
        [XmlEnum("cell")]
        Cell = 1,
        /// <summary>
        /// 区域
        /// </summary>
        [XmlEnum("range")]
        Range = 2,
        /// <summary>
        /// 行
        /// </summary>
        [XmlEnum("rows")]
        Rows =3,
    }

    /// <summary>
    /// 数据拷贝时行合并方式
    /// </summary>
    public enum SpliterDataCopyRowsMergeOption
    {
        /// <summary>
        /// 无合并
        /// </summary>
        [XmlEnum("no")]
        NoMerge = 0,
        /// <summary>
        /// 首行合并
        /// </summary>
        [XmlEnum("has")]
        HasMerge = 1
    }

    /// <summary>
    /// Excel拆分时批量处理的项目类型
    /// </summary>
    public enum SpliterItemOption
    {
        /// <summary>
        /// 无固定行之数据
        /// 即此类数据类别可能能拆分一个 也可以拆分10个 好比地区
        /// </summary>
        [XmlEnum("rowsnotfixed")]
        RowsNotFixed = 1,
        /// <summary>
        /// 有固定行之数据
        /// 即已经确认了拆分的个数 好比如月份
        /// </summary>
        [XmlEnum("rowsfixed")]
        RowsFixed = 2
    }
}
