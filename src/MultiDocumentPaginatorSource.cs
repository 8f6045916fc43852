/*
 * Presents one supplied DocumentPaginator as the paginator of a fixed document sequence.
 */
using System.Windows.Documents;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    /// 多个文档打印源
    /// </summary>
    public class MultiDocumentPaginatorSource: FixedDocumentSequence, IDocumentPaginatorSource
    {
        private DocumentPaginator doc;
        public MultiDocumentPaginatorSource(DocumentPaginator doc) {
            this.doc = doc;
        }

        /// <summary>
        /// Hides the base property. Because the class lists IDocumentPaginatorSource again, calls
        /// through that interface also return the wrapped paginator.
        /// </summary>
        public new DocumentPaginator DocumentPaginator 
        {
            get { return doc ; }
        }
    }
}
