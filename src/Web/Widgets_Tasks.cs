/*
 * After the current user's agent check, the current user's Cache is exposed as hdcache only if
 * they hold UpdateCache; otherwise hdcache stays null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LS;
using LS.Enums;

public class Widgets_Tasks : BaseControl
{
    public LS.WS.Exclude.JsHelpdeskCache hdcache;
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();
        if (User.Current().IsInRole(Permission.UpdateCache))
        {
            hdcache = User.Current().Cache;
        }
    }
}
