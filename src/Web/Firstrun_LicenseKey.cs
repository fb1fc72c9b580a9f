/*
 * Page whose code-behind does nothing; Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.UI;

public partial class Firstrun_LicenseKey : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
