/*
 * A page with no logic of its own: Page_Load passes its sender and event arguments unchanged to
 * GlobalActions.Load in the web-services namespace.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LS;
using LS.Enums;
using LS.WS;

public class GlobalActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
		LS.WS.GlobalActions.Load(sender, e);
    }
}
