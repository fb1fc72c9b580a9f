/*
 * Page_Init creates the user and checks website access, then Page_Load sends older Internet
 * Explorer versions to another page and has WS.FirstRun.Load set the 64-bit and license flags.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;

public partial class Firstrun_Default : System.Web.UI.Page
{
    public bool Is64bit;
    public bool IsLicenseFilledIn;

    protected void Page_Init(object sender, EventArgs e)
    {
        LS.User.Create();

        General.CheckWebsiteAccess();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirect IE8,9,10 users to alternate page
        string IEBrowserMode = General.GetIEBrowserMode();

        // Substring checks, so any browser-mode text containing one of these names triggers the
        // redirect.
        if (IEBrowserMode.Contains("Internet Explorer 8")
            || IEBrowserMode.Contains("Internet Explorer 9")
            || IEBrowserMode.Contains("Internet Explorer 10")
            || IEBrowserMode.Contains("IE7")
            || IEBrowserMode.Contains("IE6"))
        {
            // The one-argument Redirect ends the response, so FirstRun.Load below is skipped for
            // these browsers.
            Response.Redirect(General.PathPrefix() + "IENotSupported.aspx");
        }

        WS.FirstRun.Load(sender, e, out Is64bit, out IsLicenseFilledIn);
    }
}
