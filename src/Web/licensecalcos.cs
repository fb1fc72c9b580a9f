/*
 * Builds the operating-system license compliance page: after a compliance-permission check, it
 * fetches computer data from web50OSlicenses and sets the browser title.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
public partial class licensecalcos : LS.NoViewStatePage
{
    public DataTable dscomputers;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User u = LS.User.Current();
        u.CheckRoleRedirect(LS.Enums.Permission.LicenseCompliance);

        // Unlike the licence list pages, the result is assigned to the field directly rather than
        // filled through a ref argument.
        dscomputers = LS.DB.ExecuteObject("web50OSlicenses", true);

        Page.Header.Title = "Operating system license compliance | Software";

    }
}
