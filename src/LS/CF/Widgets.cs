using System.Collections.Generic;
using System.Data;

namespace LS.CF
{
    /// <summary>
    /// The dashboard widgets (tsysWebControls): the standard ones and the web page widgets users
    /// added (pages under WidgetsCustom/), with the icons a widget can have.
    /// </summary>
    public static class Widgets
    {
        public static void Load(ref List<string> icons, ref DataTable standardWidgets, ref DataTable widgets)
        {
            icons = WidgetActions.GetIcons();
            standardWidgets = DB.ExecuteDataset("SELECT ControlID, ControlName, Path, Icon, Category, CanEdit FROM tsysWebControls WHERE Path NOT LIKE 'WidgetsCustom/%' ORDER BY ControlName");
            widgets = DB.ExecuteDataset("SELECT ControlID, ControlName, Path, Icon, Category, CanEdit FROM tsysWebControls WHERE Path LIKE 'WidgetsCustom/%' ORDER BY ControlName");
        }
    }
}
