// Stand-in for the commercial spreadsheet library (see README): a cell's value and style, read and
// written through the ClosedXML cell.
using System;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class ExcelCell
    {
        private readonly IXLCell cell;

        internal ExcelCell(IXLCell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// Null for an empty cell, else a string, double, bool, DateTime or TimeSpan.
        /// </summary>
        public object Value
        {
            get
            {
                XLCellValue value = cell.Value;
                switch (value.Type)
                {
                    case XLDataType.Blank: return null;
                    case XLDataType.Boolean: return value.GetBoolean();
                    case XLDataType.Number: return value.GetNumber();
                    case XLDataType.DateTime: return value.GetDateTime();
                    case XLDataType.TimeSpan: return value.GetTimeSpan();
                    default: return value.ToString();
                }
            }
            set { cell.Value = XLCellValue.FromObject(value); }
        }

        /// <summary>
        /// Changes made through the style apply to this cell; setting a style copies all of it.
        /// </summary>
        public CellStyle Style
        {
            get { return new CellStyle(cell.Style); }
            set { cell.Style = value.Style; }
        }
    }

    public class CellStyle
    {
        internal CellStyle(IXLStyle style)
        {
            Style = style;
        }

        internal IXLStyle Style { get; private set; }

        public string NumberFormat
        {
            get { return Style.NumberFormat.Format; }
            set { Style.NumberFormat.Format = value; }
        }

        public CellBorders Borders
        {
            get { return new CellBorders(Style.Border); }
        }
    }

    /// <summary>
    /// Only the four sides. GemBox's own IndividualBorder also has the two diagonal borders, which
    /// this stub cannot address.
    /// </summary>
    public enum IndividualBorder
    {
        Top,
        Bottom,
        Left,
        Right,
    }

    public class CellBorders
    {
        private readonly IXLBorder border;

        internal CellBorders(IXLBorder border)
        {
            this.border = border;
        }

        public CellBorder this[IndividualBorder side]
        {
            get { return new CellBorder(border, side); }
        }
    }

    public class CellBorder
    {
        private readonly IXLBorder border;
        private readonly IndividualBorder side;

        internal CellBorder(IXLBorder border, IndividualBorder side)
        {
            this.border = border;
            this.side = side;
        }

        public LineStyle LineStyle
        {
            get
            {
                switch (side)
                {
                    case IndividualBorder.Top: return ToLineStyle(border.TopBorder);
                    case IndividualBorder.Bottom: return ToLineStyle(border.BottomBorder);
                    case IndividualBorder.Left: return ToLineStyle(border.LeftBorder);
                    default: return ToLineStyle(border.RightBorder);
                }
            }
            set
            {
                XLBorderStyleValues style = (XLBorderStyleValues)Enum.Parse(typeof(XLBorderStyleValues), value.ToString());
                switch (side)
                {
                    case IndividualBorder.Top: border.TopBorder = style; break;
                    case IndividualBorder.Bottom: border.BottomBorder = style; break;
                    case IndividualBorder.Left: border.LeftBorder = style; break;
                    default: border.RightBorder = style; break;
                }
            }
        }

        private static LineStyle ToLineStyle(XLBorderStyleValues style)
        {
            return (LineStyle)Enum.Parse(typeof(LineStyle), style.ToString());
        }
    }

    /// <summary>
    /// The border line styles a spreadsheet knows, by the names the file format gives them.
    /// </summary>
    public enum LineStyle
    {
        None,
        Thin,
        Medium,
        Dashed,
        Dotted,
        Thick,
        Double,
        Hair,
        MediumDashed,
        DashDot,
        MediumDashDot,
        DashDotDot,
        MediumDashDotDot,
        SlantDashDot,
    }
}
