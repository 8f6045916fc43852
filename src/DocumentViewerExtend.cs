/*
 * Extends the WPF DocumentViewer to watch the mouse wheel on its template's scroll host and raise
 * OnScrollToBottomHandler or OnScrollToTopHandler when the user keeps scrolling past either end.
 * Hooking happens in OnApplyTemplate, so no wheel events are seen until the template has been
 * applied. The two flags DisplayNoDocTip and NoDoc are plain bindable properties that raise
 * PropertyChanged through notify only when the new value differs from the stored one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Diagnostics;


namespace Beldevo.Year_2020_Rep.ExcelSpliter
{
    public class DocumentViewerExtend:DocumentViewer,INotifyPropertyChanged
    {
        public event EventHandler OnScrollToTopHandler;
        public event EventHandler OnScrollToBottomHandler;

        public DocumentViewerExtend()
            : base()
        {
            
        }
        bool displayNoDocTip=false;
        /// <summary>
        /// 是否显示无文档提示
        /// </summary>
        public bool DisplayNoDocTip
        {
            get
            {
                return displayNoDocTip;
            }
            set
            {
                if (value != displayNoDocTip)
                {
                    displayNoDocTip = value;
                    notify("DisplayNoDocTip");
                }
            }
        }
        bool noDoc = false;
        public bool NoDoc
        {
            get
            {
                return noDoc;
            }
            set
            {
                if (value != noDoc)
                {
                    noDoc = value;
                    notify("NoDoc");
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must supply a ScrollViewer named PART_ContentHost; if it does not, the
            // as-cast yields null and the subscription on the next line throws.
            ScrollViewer scrollViewer = this.Template.FindName("PART_ContentHost", this) as ScrollViewer;
            scrollViewer.PreviewMouseWheel += new MouseWheelEventHandler(scrollViewer_PreviewMouseWheel);

        }

        /// <summary>
        /// 翻页事件监听
        /// 已到底部时向下滚动：触发 OnScrollToBottomHandler
        /// 已到顶部时向上滚动：触发 OnScrollToTopHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;

            // Logs wheel delta and scroll metrics to the trace output on every wheel tick, before
            // any decision is made.
            Trace.WriteLine("scrollViewer_PreviewMouseWheel 翻页" + e.Delta + "scrollViewer.ScrollableHeight:" + scrollViewer.ScrollableHeight + "scrollViewer.ViewportHeight:" + scrollViewer.ViewportHeight + "scrollViewer.VerticalOffset:" + scrollViewer.VerticalOffset);

            // In WPF a negative Delta means the wheel turned toward the user, which scrolls down,
            // so this branch handles downward scrolling and the else branch handles upward or zero
            // delta.
            if (e.Delta < 0)
            {
                // Bottom is reached when VerticalOffset has caught up with ScrollableHeight, e.g.
                // offset 500 and scrollable height 500 with Delta -120 raises the bottom event;
                // e.Handled is never set, so the viewer still processes the wheel itself.
                if (scrollViewer.VerticalOffset >= scrollViewer.ScrollableHeight)
                {
                    //向下翻页
                    if (OnScrollToBottomHandler != null)
                    {
                        OnScrollToBottomHandler(this, new EventArgs());
                        return;
                    }
                }
            }
            else
            {
                // Exact comparison with 0, so the top event fires only when already fully at the
                // top, e.g. offset 0 with Delta 120.
                if (scrollViewer.VerticalOffset == 0)
                {
                    //向上翻页
                    if (OnScrollToTopHandler != null)
                    {
                        OnScrollToTopHandler(this, new EventArgs());
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one listener is attached; otherwise the change
        /// is silent.
        /// </summary>
        private void notify(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
