/*
 * Supplies a DocumentPaginator whose page count is fixed at 10 and reported as already valid, and
 * which answers every page request by opening a fixed XPS file read-only and returning that file's
 * first page. Page size is just a stored value exposed through both PrintPageSize and the PageSize
 * override. Source returns a MultiDocumentPaginatorSource built around this paginator in the
 * constructor. All the async, count and event overrides defer to the base implementation
 * unchanged.
 */
using System.Windows.Xps;
using System.Windows.Documents;
using System.Windows;
using System.IO;
using System.Windows.Xps.Serialization;
using System.ComponentModel;
using System.Windows.Xps.Packaging;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    public class MultiDocumentPaginator : DocumentPaginator
    {
        private MultiDocumentPaginatorSource source;

        public MultiDocumentPaginator()
            : base()
        {
            // Passes this paginator into the source so Source hands callers a wrapper around this
            // same instance.
            source = new MultiDocumentPaginatorSource(this);
        }
        private Size _PrintPageSize;
        public Size PrintPageSize
        {
            get { return _PrintPageSize; }
            set { _PrintPageSize = value; }
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // The relative file name is resolved against the process's current directory, and a
            // new XpsDocument is opened on each call.
            XpsDocument xpsDocument = new XpsDocument("z8cf.xps", FileAccess.Read);
            // Whatever pageNumber is, the result is page 0 of the file's fixed document sequence,
            // so pages 0 through 9 all show the same content.
            return xpsDocument.GetFixedDocumentSequence().DocumentPaginator.GetPage(0);

        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            // A constant that does not depend on the file's contents; together with
            // IsPageCountValid returning true, callers treat 10 as the final count.
            get { return 10; }
        }

        /// <summary>
        /// Reads and writes go straight through to PrintPageSize, which stays at Size's default of
        /// 0 by 0 until assigned.
        /// </summary>
        public override Size PageSize
        {
            get
            {
                return PrintPageSize;
            }
            set
            {
                PrintPageSize = value;
            }

        }

        public override IDocumentPaginatorSource Source
        {
            get { return source; }
        }

        public override void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        public override void ComputePageCount()
        {
            base.ComputePageCount();
        }

        public override void ComputePageCountAsync()
        {
            base.ComputePageCountAsync();
        }

        public override void ComputePageCountAsync(object userState)
        {
            base.ComputePageCountAsync(userState);
        }

        public override void GetPageAsync(int pageNumber)
        {
            base.GetPageAsync(pageNumber);
        }

        public override void GetPageAsync(int pageNumber, object userState)
        {
            base.GetPageAsync(pageNumber, userState);
        }

        protected override void OnComputePageCountCompleted(AsyncCompletedEventArgs e)
        {
            base.OnComputePageCountCompleted(e);
        }

        protected override void OnGetPageCompleted(GetPageCompletedEventArgs e)
        {
            base.OnGetPageCompleted(e);
        }

        protected override void OnPagesChanged(PagesChangedEventArgs e)
        {
            base.OnPagesChanged(e);
        }
    }
}
