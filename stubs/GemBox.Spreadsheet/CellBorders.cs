// Stands in for GemBox.Spreadsheet.CellBorders (GemBox.Spreadsheet, not served): the ClosedXML borders of a cell.
using System;
using System.Drawing;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class CellBorders
    {
        private readonly IXLBorder _border;

        internal CellBorders(IXLBorder border)
        {
            _border = border;
        }

        /// <summary>Draws the chosen borders in the given colour and line style.</summary>
        public void SetBorders(MultipleBorders multipleBorders, Color lineColor, LineStyle lineStyle)
        {
            XLBorderStyleValues style;
            switch (lineStyle)
            {
                case LineStyle.Medium:
                    style = XLBorderStyleValues.Medium;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(lineStyle));
            }
            if ((multipleBorders & MultipleBorders.Bottom) != 0)
            {
                _border.BottomBorder = style;
                _border.BottomBorderColor = XLColor.FromColor(lineColor);
            }
        }
    }
}
