/*
 * Master page for helpdesk client pages: during Init, visitors who are not authenticated and lack
 * a custom-auth session user are redirected to login with their URL saved for return; on load, the
 * Helpdesk permission is checked, then ClientMaster.Init fills the public fields by reference.
 */
using System;
using LS;
using LS.WS;
using System.Data;
using System.Runtime.Caching;
using System.Collections.Generic;
using LS.Models.Helpdesk;
using LS.Enums;
using LS.WS.Exclude;

public partial class helpdesk_Client : System.Web.UI.MasterPage
{
	public string hdlogo = "";
	public DataTable hdheader = new DataTable();
	public Dictionary<int, HDShortcut> hdshortcuts = new Dictionary<int, HDShortcut>();
	public DataTable user;
	public DataTable hdSettings;
    public JsHelpdeskCache hdcache;

    protected void Page_Load(object sender, EventArgs e)
    {
		LS.User.Current().CheckRoleRedirect(Permission.Helpdesk);
		LS.WS.ClientMaster.Init(sender, e, ref hdheader, ref hdlogo, ref user, ref hdshortcuts, ref hdSettings, ref hdcache);
	}

	protected void Page_Init(object sender, EventArgs e)
	{
		// Runs the login check during Init, ahead of the permission check in Page_Load.
		Page_PreInit(sender, e);
	}

	protected void Page_PreInit(object sender, EventArgs e)
	{
		var ctx = System.Web.HttpContext.Current;
		if (!ctx.User.Identity.IsAuthenticated)
		{
			// Redirects unless a Webuser session exists and the current user uses custom
			// authentication.
			if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
			{
				LS.WS.HelpdeskActions.SetLoginReturn(ctx.Request.Url.AbsoluteUri);
				ctx.Response.Redirect(General.PathPrefix() + "login.aspx");
			}
		}
	}
}
