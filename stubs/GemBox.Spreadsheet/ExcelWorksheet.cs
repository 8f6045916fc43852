// Stand-in for the commercial spreadsheet library (see README): a sheet, its used range, columns,
// view and print options, kept in the ClosedXML worksheet so that all of it is saved.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class ExcelWorksheet
    {
        private readonly IXLWorksheet sheet;

        internal ExcelWorksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.Name; }
        }

        /// <summary>
        /// Zero-based row and column, as everywhere in this library.
        /// </summary>
        public CellCollection Cells
        {
            get { return new CellCollection(sheet); }
        }

        public ColumnCollection Columns
        {
            get { return new ColumnCollection(sheet); }
        }

        public SheetHeaderFooter HeadersFooters
        {
            get { return new SheetHeaderFooter(sheet); }
        }

        public WorksheetViewOptions ViewOptions
        {
            get { return new WorksheetViewOptions(sheet); }
        }

        public ExcelPrintOptions PrintOptions
        {
            get { return new ExcelPrintOptions(sheet.PageSetup); }
        }

        /// <summary>
        /// The range from A1 to the last used cell; with ignoreCellsWithoutValue only cells that
        /// hold a value count, else formatted cells count too. Null when nothing is used.
        /// </summary>
        public CellRange GetUsedCellRange(bool ignoreCellsWithoutValue)
        {
            IXLRange used = sheet.RangeUsed(ignoreCellsWithoutValue ? XLCellsUsedOptions.Contents : XLCellsUsedOptions.All);
            if (used == null)
            {
                return null;
            }
            return new CellRange(used.RangeAddress.LastAddress.RowNumber - 1, used.RangeAddress.LastAddress.ColumnNumber - 1);
        }

        /// <summary>
        /// Returns the number of used columns, counting from the first column.
        /// </summary>
        public int CalculateMaxUsedColumns()
        {
            IXLColumn last = sheet.LastColumnUsed(XLCellsUsedOptions.All);
            return last == null ? 0 : last.ColumnNumber();
        }
    }

    public class CellRange
    {
        internal CellRange(int lastRowIndex, int lastColumnIndex)
        {
            LastRowIndex = lastRowIndex;
            LastColumnIndex = lastColumnIndex;
        }

        public int LastRowIndex { get; private set; }

        public int LastColumnIndex { get; private set; }
    }

    public class CellCollection
    {
        private readonly IXLWorksheet sheet;

        internal CellCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public ExcelCell this[int row, int column]
        {
            get { return new ExcelCell(sheet.Cell(row + 1, column + 1)); }
        }
    }

    public class ColumnCollection
    {
        private readonly IXLWorksheet sheet;

        internal ColumnCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public ExcelColumn this[int index]
        {
            get { return new ExcelColumn(sheet.Column(index + 1)); }
        }
    }

    public class ExcelColumn
    {
        private readonly IXLColumn column;

        internal ExcelColumn(IXLColumn column)
        {
            this.column = column;
        }

        /// <summary>
        /// Width in characters of the default font.
        /// </summary>
        public double Width
        {
            get { return column.Width; }
            set { column.Width = value; }
        }

        public void AutoFit()
        {
            column.AdjustToContents();
        }
    }

    public class WorksheetViewOptions
    {
        private readonly IXLWorksheet sheet;

        internal WorksheetViewOptions(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Zoom
        {
            get { return sheet.SheetView.ZoomScale; }
            set { sheet.SheetView.ZoomScale = value; }
        }

        public bool ShowGridLines
        {
            get { return sheet.ShowGridLines; }
            set { sheet.ShowGridLines = value; }
        }
    }

    /// <summary>
    /// Paper sizes by their spreadsheet paper-size codes.
    /// </summary>
    public enum PaperType
    {
        Letter = 1,
        A3 = 8,
        A4 = 9,
    }

    /// <summary>
    /// Margins are in inches. Fitting to pages and a fixed scale exclude each other: FitToPage is
    /// true while either fit count is above 0, and setting it false clears both counts.
    /// </summary>
    public class ExcelPrintOptions
    {
        private readonly IXLPageSetup setup;

        internal ExcelPrintOptions(IXLPageSetup setup)
        {
            this.setup = setup;
        }

        public PaperType PaperType
        {
            get { return (PaperType)(int)setup.PaperSize; }
            set { setup.PaperSize = (XLPaperSize)(int)value; }
        }

        public bool PrintGridlines
        {
            get { return setup.ShowGridlines; }
            set { setup.ShowGridlines = value; }
        }

        public double HeaderMargin
        {
            get { return setup.Margins.Header; }
            set { setup.Margins.Header = value; }
        }

        public double FooterMargin
        {
            get { return setup.Margins.Footer; }
            set { setup.Margins.Footer = value; }
        }

        public double TopMargin
        {
            get { return setup.Margins.Top; }
            set { setup.Margins.Top = value; }
        }

        public double LeftMargin
        {
            get { return setup.Margins.Left; }
            set { setup.Margins.Left = value; }
        }

        public double RightMargin
        {
            get { return setup.Margins.Right; }
            set { setup.Margins.Right = value; }
        }

        public double BottomMargin
        {
            get { return setup.Margins.Bottom; }
            set { setup.Margins.Bottom = value; }
        }

        public bool Portrait
        {
            get { return setup.PageOrientation != XLPageOrientation.Landscape; }
            set { setup.PageOrientation = value ? XLPageOrientation.Portrait : XLPageOrientation.Landscape; }
        }

        public bool HorizontalCentered
        {
            get { return setup.CenterHorizontally; }
            set { setup.CenterHorizontally = value; }
        }

        public bool FitToPage
        {
            get { return setup.PagesWide > 0 || setup.PagesTall > 0; }
            set
            {
                if (!value)
                {
                    setup.PagesWide = 0;
                    setup.PagesTall = 0;
                }
            }
        }

        public int FitWorksheetHeightToPages
        {
            get { return setup.PagesTall; }
            set { setup.PagesTall = value; }
        }

        public int FitWorksheetWidthToPages
        {
            get { return setup.PagesWide; }
            set { setup.PagesWide = value; }
        }

        /// <summary>
        /// The print scale in percent.
        /// </summary>
        public int AutomaticPageBreakScalingFactor
        {
            get { return setup.Scale; }
            set { setup.Scale = value; }
        }
    }
}
