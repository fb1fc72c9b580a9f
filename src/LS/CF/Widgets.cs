using System.Collections.Generic;
using System.Data;

namespace LS.CF
{
    /// <summary>
    /// The dashboard widgets (tsysWebControls): the standard ones (CanEdit 0) and the web page
    /// widgets users added, with the icons a widget can have.
    /// </summary>
    public static class Widgets
    {
        public static void Load(ref List<string> icons, ref DataTable standardWidgets, ref DataTable widgets)
        {
            icons = WidgetActions.GetIcons();
            standardWidgets = DB.ExecuteDataset("SELECT ControlID, ControlName, Path, Icon, Category, CanEdit FROM tsysWebControls WHERE CanEdit = 0 ORDER BY ControlName");
            widgets = DB.ExecuteDataset("SELECT ControlID, ControlName, Path, Icon, Category, CanEdit FROM tsysWebControls WHERE CanEdit = 1 ORDER BY ControlName");
        }
    }
}
