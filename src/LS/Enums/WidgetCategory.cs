using System;

namespace LS.Enums
{
    /// <summary>
    /// The parts of the product a dashboard widget belongs to (tsysWidgets.Category, a bit
    /// mask): the widget needs the permissions of each.
    /// </summary>
    [Flags]
    public enum WidgetCategory
    {
        AssetManagement = 1,
        Helpdesk = 2
    }
}
