using System;
using System.Collections.Generic;

public partial class configuration_Widgets_WidgetActions : LS.NoViewStatePage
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

        public List<string> Icons;
    protected void Page_Load(object sender, EventArgs e)
    {
            // Redirects users without the configuration menu permission before any widget data is
            // loaded.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigurationMenu);

            Icons = new List<string>();

            // Icons must be filled here because the add-widget form renders one option per entry.
            LS.CF.WidgetActions.Load(ref Icons);
    }   
}
