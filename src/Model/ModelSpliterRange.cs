/*
 * Holds a block of cells as a start row and column plus a row count and a column count. The counts
 * default to 1, so a bare start position means a single cell. The string constructor reads two or
 * four integers, separated by commas, colons (ASCII or full-width), tabs or spaces.
 */
using System;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Model
{
    [Serializable]
    public class ModelSpliterRange
    {

        private int _RowIndex;
        private int _ColumnIndex;
        /// <summary>
        /// The default of 1 lets the two-number form cover exactly one cell.
        /// </summary>
        private int _RowCount = 1;
        private int _ColumnCount = 1;
        public ModelSpliterRange()
        { }
        public ModelSpliterRange(string range)
        {
            // Null or empty text leaves the index at 0 and the counts at 1. Any number of parts
            // other than two or four is ignored the same way. A part that is not an integer throws
            // from int.Parse.
            if (string.IsNullOrEmpty(range)) return;
            var strArray = range.Split(new char[] { ',', '，', '\t',' ', ':', '：' }, StringSplitOptions.RemoveEmptyEntries);
            // Two numbers are row then column: "3:5" is the single cell at row 3, column 5.
            if (strArray.Length == 2)
            {
                this.RowIndex = int.Parse(strArray[0]);
                this.ColumnIndex = int.Parse(strArray[1]);
            }
            else if(strArray.Length==4){
                this.RowIndex = int.Parse(strArray[0]);
                this.RowCount = int.Parse(strArray[1]);
                this.ColumnIndex = int.Parse(strArray[2]);
                this.ColumnCount = int.Parse(strArray[3]);
            }

        }
        /// <summary>
        /// 起始行 
        /// <remarks>
        ///  行索引 从1开始
        /// </remarks>
        ///  
        /// </summary>
        public int RowIndex
        {
            get { return _RowIndex; }
            set
            {
                _RowIndex = value;
            }
        }
        /// <summary>
        /// 行数
        /// </summary>
        ///  <remarks>
        /// 从起始行开始数
        /// </remarks>
        public int RowCount
        {
            get { return _RowCount; }
            set
            {
                _RowCount = value;
            }
        }
        /// <summary>
        /// 起始列
        /// <remarks>
        /// 列索引，从1开始
        /// </remarks>
        /// </summary>
        public int ColumnIndex
        {
            get { return _ColumnIndex; }
            set
            {
                _ColumnIndex = value;
            }
        }
        /// <summary>
        /// 列数
        /// </summary>
        /// <remarls>
        /// 从起始列开始数
        /// </remarls>
        public int ColumnCount
        {
            get { return _ColumnCount; }
            set
            {
                _ColumnCount = value;
            }
        }
    }
}
