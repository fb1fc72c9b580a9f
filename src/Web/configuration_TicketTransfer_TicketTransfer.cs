/*
 * On every load, requires the current user to hold the System permission through
 * CheckRoleRedirect.
 */
using System;
using System.Web.UI.WebControls;
using LS;

public partial class configuration_TicketTransfer_TicketTransfer : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.System);
    }
}
