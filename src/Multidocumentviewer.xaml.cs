/*
 * WPF control that pages through a list of file paths and shows one XPS or Excel file at a time in
 * the inner documentViewer. Assigning SourcePaths sets TotalPage to the list count and CurrentPage
 * to 1. Any change of CurrentPage, whether from PageCommand, the viewer's scroll events or direct
 * assignment, reaches GotoPage through the property-changed callback. GotoPage loads the file on a
 * background task and passes the document to the viewer on the UI thread through the Dispatcher,
 * raising begin and completed events around the load. MergeXpsDocument is a separate static helper
 * that appends the references of several XPS documents to the first one's sequence.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    /// <summary>
    /// MultiDocumentViewer.xaml 的交互逻辑
    /// </summary>
    public partial class MultiDocumentViewer : UserControl
    {
        /// <summary>
        /// CurrentPage is 1-based, and its change callback drives rendering; the default of 0 shows
        /// nothing until SourcePaths is set.
        /// </summary>
        public static readonly DependencyProperty CurrentPageProperty =
            DependencyProperty.Register("CurrentPage", typeof(int), typeof(MultiDocumentViewer), new UIPropertyMetadata(0, CurrentPageChangedCallback));
        public static readonly DependencyProperty TotalPageProperty =
            DependencyProperty.Register("TotalPage", typeof(int), typeof(MultiDocumentViewer), new UIPropertyMetadata(0));
        /// <summary>
        /// Target page for the goto command, defaulting to 1; it is read only when PageCommand runs
        /// with goto.
        /// </summary>
        public static readonly DependencyProperty GoToPageProperty =
            DependencyProperty.Register("GoToPage", typeof(int), typeof(MultiDocumentViewer), new UIPropertyMetadata(1));
        public static readonly DependencyProperty PageCommandProperty =
            DependencyProperty.Register("PageCommand", typeof(RelayCommand<string>), typeof(MultiDocumentViewer), new UIPropertyMetadata(null));
        public static readonly DependencyProperty PrintCommandProperty =
            DependencyProperty.Register("PrintCommand", typeof(RelayCommand), typeof(MultiDocumentViewer), new UIPropertyMetadata(null));
        /// <summary>
        /// Only replacing the list instance fires the callback; adding to or removing from the same
        /// list leaves TotalPage unchanged.
        /// </summary>
        public static readonly DependencyProperty SourcePathsProperty =
            DependencyProperty.Register("SourcePaths", typeof(List<string>), typeof(MultiDocumentViewer), new UIPropertyMetadata(null, SourcePathsChangedCallback));

        /// <summary>
        /// Both events are raised on the background task, not the UI thread, with the path being
        /// loaded, so handlers that touch UI must marshal themselves.
        /// </summary>
        public event Action<object, string> OnPageRenderBeginHandler;
        public event Action<object, string> OnPageRenderCompletedHandler;
        public MultiDocumentViewer()
        {
            InitializeComponent();
            // Must be created before any page change, because GotoPage locks on it and a lock on
            // null throws.
            previewLocker = new object();
            this.PageCommand = new RelayCommand<string>(PageCommandExecute);
            // The viewer's bottom event turns to the next file and its top event to the previous
            // one, each bounded by the page range.
            documentViewer.OnScrollToTopHandler += documentViewer_OnScrollToTopHandler;
            documentViewer.OnScrollToBottomHandler += documentViewer_OnScrollToBottomHandler;
        }

        void documentViewer_OnScrollToBottomHandler(object sender, EventArgs e)
        {
            PageCommandExecute("next");
        }

        void documentViewer_OnScrollToTopHandler(object sender, EventArgs e)
        {
            PageCommandExecute("pre");
        }
        #region 翻页

        /// <summary>
        /// Case labels are matched literally against the command parameter, and an unrecognized
        /// string does nothing. Each case skips the assignment when the page would not change or
        /// would leave 1..TotalPage; for example, with TotalPage 3 and CurrentPage 3, next does
        /// nothing.
        /// </summary>
        private void PageCommandExecute(string cmd)
        {
            switch (cmd)
            {
                case "frist":
                    if (this.CurrentPage == 1) break;
                    this.CurrentPage = 1;
                    break;
                case "pre":
                    if (this.CurrentPage <= 1) break;
                    this.CurrentPage--;
                    break;
                case "next":
                    if (this.CurrentPage >= this.TotalPage) break;
                    this.CurrentPage++;
                    break;
                case "last":
                    if (this.CurrentPage == this.TotalPage) break;
                    this.CurrentPage = this.TotalPage;
                    break;
                case "goto":
                    // A target outside 1..TotalPage or equal to the current page is ignored; for
                    // example, GoToPage 5 with TotalPage 4 leaves CurrentPage as it is.
                    if (GoToPage != CurrentPage && GoToPage >= 1 && GoToPage <= TotalPage) this.CurrentPage = GoToPage;
                    break;
            }
        }

        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        private static void CurrentPageChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultiDocumentViewer m = d as MultiDocumentViewer;
            // Dependency property callbacks fire only when the value actually changes, so setting
            // CurrentPage to its current value does not reload the file.
            m.GotoPage(Convert.ToInt32(e.NewValue), Convert.ToInt32(e.OldValue));
        }

        public int TotalPage
        {
            get { return (int)GetValue(TotalPageProperty); }
            set { SetValue(TotalPageProperty, value); }
        }

        public int GoToPage
        {
            get { return (int)GetValue(GoToPageProperty); }
            set { SetValue(GoToPageProperty, value); }
        }

        public RelayCommand<string> PageCommand
        {
            get { return (RelayCommand<string>)GetValue(PageCommandProperty); }
            set { SetValue(PageCommandProperty, value); }
        }
        public RelayCommand PrintCommand
        {
            get { return (RelayCommand)GetValue(PrintCommandProperty); }
            set { SetValue(PrintCommandProperty, value); }
        }
        public List<string> SourcePaths
        {
            get { return (List<string>)GetValue(SourcePathsProperty); }
            set { SetValue(SourcePathsProperty, value); }
        }
        private static void SourcePathsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MultiDocumentViewer m = d as MultiDocumentViewer;
            if (e.NewValue != null)
            {
                // TotalPage is set before CurrentPage so the page bounds are already correct when
                // the change renders. An empty list gives TotalPage 0 and puts the viewer into its
                // no-document state.
                m.TotalPage = (e.NewValue as IList).Count;
                m.CurrentPage = 1;
                m.documentViewer.NoDoc = (e.NewValue as IList).Count == 0;
            }
            // When a new list replaces an earlier one while CurrentPage is already 1, the
            // assignment above fires no callback, so page 1 is rendered here instead. When the
            // list is set to null, this call clears the viewer because SourcePaths is now null,
            // and TotalPage and CurrentPage keep their old values.
            if (e.OldValue != null)
            {
                m.GotoPage(1, 0);
            }
        }
        internal void GotoPage(int pageNum, int prePageNum)
        {
            // The lock covers only choosing the path and queuing the task; the load itself runs
            // later on the thread pool, outside the lock.
            lock (previewLocker)
            {
                // No list or an out-of-range page clears the viewer instead of throwing.
                if (SourcePaths != null && SourcePaths.Count >= pageNum && pageNum > 0)
                {
                    // pageNum is 1-based, so page 1 maps to index 0.
                    string path = SourcePaths[pageNum - 1];
                    Task.Factory.StartNew(() =>
                    {
                        if (OnPageRenderBeginHandler != null) OnPageRenderBeginHandler(this, path);
                        string extName = Path.GetExtension(path);
                        // After the dot is stripped, the match is case-sensitive, so a.XPS or
                        // b.XLSX falls to the default case and only the begin and completed events
                        // fire.
                        string ext = extName.Trim(new char[] { '.' });
                        switch (ext)
                        {
                            case "xps":
                                // A missing file shows a message box from the background thread
                                // and returns before the completed event fires.
                                if (!File.Exists(path))
                                {
                                    MessageBox.Show(string.Format("文件:{0} 不存在", path));
                                    return;
                                }
                                // Opened and assigned on the UI thread, as in the spreadsheet
                                // branch, because the viewer is a UI element.
                                Dispatcher.Invoke(new Action(delegate
                                {
                                    XpsDocument doc = new XpsDocument(path, FileAccess.Read);
                                    using (doc)
                                    {
                                        documentViewer.Document = doc.GetFixedDocumentSequence();
                                        doc.Close();
                                    }
                                }));
                                break;
                            case "xls":
                            case "xlsx":
                                if (!File.Exists(path))
                                {
                                    MessageBox.Show(string.Format("文件:{0} 不存在", path));
                                    return;
                                }
                                // Excel files are rendered by loading them with GemBox and saving
                                // them as XPS, a format chosen by the .xps extension, into the
                                // same folder as the source.
                                GemBox.Spreadsheet.ExcelFile file = GemBox.Spreadsheet.ExcelFile.Load(path);
                                // The GUID keeps each render's file name distinct; for example,
                                // report.xlsx becomes report followed by a new GUID and .xps, and
                                // this method never deletes these files.
                                string newFileName = string.Format("{0}{1}.xps", Path.GetFileNameWithoutExtension(path), Guid.NewGuid().ToString());
                                string xpsPath = Path.Combine(Path.GetDirectoryName(path), newFileName);
                                file.Save(xpsPath);
                                // Only reading the XPS and assigning the viewer run on the UI
                                // thread; the conversion above stays on the background task.
                                Dispatcher.Invoke(new Action(delegate
                                {
                                    FixedDocumentSequence doc2 = null;
                                    using (XpsDocument document = new XpsDocument(xpsPath, FileAccess.Read))
                                    {
                                        doc2 = document.GetFixedDocumentSequence();
                                        document.Close();
                                    }
                                    documentViewer.Document = doc2;
                                }));
                                break;
                            default: break;
                        }
                        // Dispatcher.Invoke is synchronous, so by this point the document is
                        // already assigned; this line is not reached when the file was missing.
                        if (OnPageRenderCompletedHandler != null) OnPageRenderCompletedHandler(this, path);
                    });
                }
                else
                {
                    // Clearing happens at once on the caller's thread, for example when
                    // SourcePaths is null or the page number is 0 or past the end.
                    documentViewer.Document = null;
                }
            }
        }
        object previewLocker = null;
        #endregion

        /// <summary>
        /// Forwards to the inner viewer and keeps no state of its own.
        /// </summary>
        public bool DisplayNoDocTip
        {
            get { return this.documentViewer.DisplayNoDocTip; }
            set { this.documentViewer.DisplayNoDocTip = value; }
        }

        /// <summary>
        /// Needs a non-empty list, because index 0 is read first. The first document's sequence is
        /// changed in place and returned, with each later document's references appended; for
        /// example, documents with 2, 1 and 3 references give a sequence of 6.
        /// </summary>
        public static FixedDocumentSequence MergeXpsDocument(IList<XpsDocument> xpsDocmentList)
        {
            FixedDocumentSequence firstFixedDocumentSequence = xpsDocmentList[0].GetFixedDocumentSequence();

            foreach (XpsDocument xpsDocment in xpsDocmentList)
            {
                if (xpsDocment != xpsDocmentList[0])
                {
                    // Each reference is copied into a new DocumentReference rather than moved from
                    // its own sequence.
                    foreach (DocumentReference sourceDocumentReference in xpsDocment.GetFixedDocumentSequence().References)
                    {
                        DocumentReference clonedDocumentReference = new DocumentReference();
                        FillDocumentReference(clonedDocumentReference, sourceDocumentReference);
                        firstFixedDocumentSequence.References.Add(clonedDocumentReference);
                    }
                }
            }
            return firstFixedDocumentSequence;
        }

        private static void FillDocumentReference(DocumentReference target, DocumentReference source)
        {
            // A reference with a base URI is copied as a link to the same source and base;
            // otherwise its document is fetched with a forced reload and attached directly, and a
            // null result leaves the target empty.
            if (((System.Windows.Markup.IUriContext)source).BaseUri != null)
            {
                target.Source = source.Source;
                ((System.Windows.Markup.IUriContext)target).BaseUri = ((System.Windows.Markup.IUriContext)source).BaseUri;
            }
            else
            {
                var doc = source.GetDocument(true);
                if (doc != null)
                    target.SetDocument(doc);
            }
        }
    }
}
