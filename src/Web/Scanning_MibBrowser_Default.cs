/*
 * Code-behind for a page that exposes the cached license object to its markup; its load handler
 * does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.Models.Oid;

public partial class Scanning_MibBrowser_Default : System.Web.UI.Page
{
    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
