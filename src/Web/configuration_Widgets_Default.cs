/*
 * Code-behind for the widget table page. Page_Load checks the configuration-menu permission, then
 * loads the icon list and both widget tables into public fields that the generated page renders.
 * getFileName and GetWidgetCategories are helpers that page calls for each row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Enums;

public partial class configuration_Widgets_Default : LS.NoViewStatePage
{
    //so we can use Profile.x instead of Context.Profile.x 
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    //so we can use System.Web.HttpContext.Current.ApplicationInstance.context() instead of Context.ApplicationInstance.Context()
    protected ASP.global_asax ApplicationInstance 
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public List<string> Icons = new List<string>();
    public DataTable StandardWidgets;
    public DataTable Widgets;

    public string getFileName(string path)
    {
        // A path with no '/' comes back whole, and a path ending in '/' gives an empty string.
        var arr = path.Split('/');
        return arr.Last();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any widget data is loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigurationMenu);

        LS.CF.Widgets.Load(ref Icons, ref StandardWidgets, ref Widgets);
    }

    /// <summary>
    /// Splits a flag value into the WidgetCategory members it contains, in Enum.GetValues order. A
    /// member whose value is 0 would always be added, because HasFlag of zero is always true.
    /// </summary>
    public List<WidgetCategory> GetWidgetCategories(int flaggedEnumValue)
    {
        WidgetCategory widgetCategory = (WidgetCategory)flaggedEnumValue;
        List<WidgetCategory> categories = new List<WidgetCategory>();

        foreach (WidgetCategory availableCategory in Enum.GetValues(typeof(WidgetCategory)).Cast<WidgetCategory>())
        {
            if (widgetCategory.HasFlag(availableCategory))
            {
                categories.Add(availableCategory);
            }
        }

        return categories;
    }
}
