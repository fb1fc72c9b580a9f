/*
 * Restricts this page to admins, then loads a wait-time table and a map of string arrays through
 * one shared loader and exposes both as public fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Profile;
using LS.Model;
using LS.Enums;

public partial class Scanning_Itemwaittime_Default : LS.NoViewStatePage
{
    public DataTable Waittime;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // This code resolves an issue that will  
            // arise if you move to using code paths  
            // based on asynchronous pages.  
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The Admin check runs before any data is loaded.
        LS.User.Current().CheckRoleRedirect(Permission.Admin);
        // Both fields go by ref, so the loader may replace them: Waittime starts null, while
        // Waitinfo starts as the empty dictionary from its initializer.
        LS.CF.ItemWaittime.Load(ref Waittime, ref Waitinfo);
    }

    public Dictionary<String, String[]> Waitinfo = new Dictionary<string, string[]>();
}
