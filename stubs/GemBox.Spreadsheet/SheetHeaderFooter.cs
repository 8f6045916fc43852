// Stand-in for the commercial spreadsheet library (see README): the sheet's footers, kept in the
// ClosedXML page setup so that they are saved. The default page is the odd-page footer, which a
// spreadsheet prints on every page; the first page has a footer of its own.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class SheetHeaderFooter
    {
        private readonly IXLWorksheet sheet;

        internal SheetHeaderFooter(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public HeaderFooterPage DefaultPage
        {
            get { return new HeaderFooterPage(sheet.PageSetup, XLHFOccurrence.OddPages); }
        }

        /// <summary>
        /// Using the first page's footer makes the sheet print it on its first page.
        /// </summary>
        public HeaderFooterPage FirstPage
        {
            get
            {
                sheet.PageSetup.DifferentFirstPageOnHF = true;
                return new HeaderFooterPage(sheet.PageSetup, XLHFOccurrence.FirstPage);
            }
        }
    }

    public class HeaderFooterPage
    {
        private readonly IXLPageSetup setup;
        private readonly XLHFOccurrence occurrence;

        internal HeaderFooterPage(IXLPageSetup setup, XLHFOccurrence occurrence)
        {
            this.setup = setup;
            this.occurrence = occurrence;
        }

        /// <summary>
        /// Setting a footer copies the text of its three sections onto this page's footer.
        /// </summary>
        public HeaderFooter Footer
        {
            get { return new HeaderFooter(setup.Footer, occurrence); }
            set
            {
                HeaderFooter footer = Footer;
                footer.LeftSection.Content = value.LeftSection.Content;
                footer.CenterSection.Content = value.CenterSection.Content;
                footer.RightSection.Content = value.RightSection.Content;
            }
        }
    }

    public class HeaderFooter
    {
        private readonly IXLHeaderFooter footer;
        private readonly XLHFOccurrence occurrence;

        internal HeaderFooter(IXLHeaderFooter footer, XLHFOccurrence occurrence)
        {
            this.footer = footer;
            this.occurrence = occurrence;
        }

        public HeaderFooterSection LeftSection
        {
            get { return new HeaderFooterSection(footer.Left, occurrence); }
        }

        public HeaderFooterSection CenterSection
        {
            get { return new HeaderFooterSection(footer.Center, occurrence); }
        }

        public HeaderFooterSection RightSection
        {
            get { return new HeaderFooterSection(footer.Right, occurrence); }
        }
    }

    public class HeaderFooterSection
    {
        private readonly IXLHFItem item;
        private readonly XLHFOccurrence occurrence;

        internal HeaderFooterSection(IXLHFItem item, XLHFOccurrence occurrence)
        {
            this.item = item;
            this.occurrence = occurrence;
        }

        public string Content
        {
            get { return item.GetText(occurrence); }
            set
            {
                item.Clear(occurrence);
                Append(value);
            }
        }

        public void Append(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                item.AddText(text, occurrence);
            }
        }
    }
}
