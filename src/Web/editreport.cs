/*
 * Load only redirects: each request goes to the Report/ path with the raw URL appended, so the
 * public fields keep their initial values.
 */
using LS;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class editreport : System.Web.UI.Page
{
    public string lastsaved = "";
    public string lastsavedby = "";
    public string prevlink="";
    public string reporttitle="";
    public bool showTitle = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Redirect(General.PathPrefix() + "Report/" + Request.RawUrl);
    }
}
