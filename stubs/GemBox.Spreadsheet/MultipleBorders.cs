// Stands in for GemBox.Spreadsheet.MultipleBorders (GemBox.Spreadsheet, not served): which borders of a cell to draw.
using System;

namespace GemBox.Spreadsheet
{
    [Flags]
    public enum MultipleBorders
    {
        Bottom = 2
    }
}
