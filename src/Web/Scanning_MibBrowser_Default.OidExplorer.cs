/*
 * Puts the cached license on a page whose load handler does nothing.
 */
using System;
using LS;
using LS.Controllers;

public partial class Scanning_MibBrowser_Default : System.Web.UI.Page
{
    public License License = (License)CacheController.GetFromCache(Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
