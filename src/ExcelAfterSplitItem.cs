/*
 * Plain mutable holder for four strings about one split item; each property reads and writes its
 * own private field with no checks, so null or any other value is kept exactly as set.
 */
namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    public class ExcelAfterSplitItem
    {
        private string _Name;
        private string _FileName;
        private string _FilePath;
        private string _ChineseName;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public string ChineseName
        {
            get { return _ChineseName; }
            set { _ChineseName = value; }
        }
    }
}
