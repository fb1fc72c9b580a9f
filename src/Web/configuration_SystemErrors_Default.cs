/*
 * Page that checks the current user against the Administrator permission, then has ServerLog.Load
 * fill the Servers, Scanserver and Result fields through ref arguments.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LS.CF;
using LS.Enums;

public partial class configuration_SystemErrors_Default : LS.NoViewStatePage
{
	public DataTable Result;
	public String Scanserver;
	public DataTable Servers;

	protected void Page_Load(object sender, EventArgs e)
	{
		LS.User.Current().CheckRoleRedirect(Permission.Administrator);

		// Load all servers!
		LS.CF.ServerLog.Load(ref this.Servers, ref this.Scanserver, ref this.Result);
	}
}
