/*
 * Mutable pair of a cancel flag and an item record: Cancel starts false and Item starts null until
 * a caller sets them.
 */
namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    public class ExcelSpliterToken
    {
        private bool _Cancel;

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        private ExcelAfterSplitItem _Item;

        public ExcelAfterSplitItem Item
        {
            get { return _Item; }
            set { _Item = value; }
        }
    }
}
