/*
 * Forwards each page load to LS.WS.Api.Load, then abandons the session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class api : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e) {
        LS.WS.Api.Load(sender, e);
        // Runs after Load, so the handler still has session state.
        Session.Abandon();
    }
}
