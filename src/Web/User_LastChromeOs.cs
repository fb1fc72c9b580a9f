/*
 * Page load fills a table of ChromeOS assets for the request's email and reads the license from
 * cache, both exposed as public fields.
 */
using System;
using System.Data;
using LS;
using LS.Controllers.ChromeOs;
using LS.DAL;

public partial class User_LastChromeOs : NoViewStatePage
{
    public License License;
    public DataTable LastChromeOs = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        var email = Request["email"];
        // Without an email the table stays empty.
        if (!string.IsNullOrEmpty(email))
        {
            LastChromeOs = new ChromeOsController(new ChromeOsRepository()).GetChromeOsAssetsByEmail(email);
        }
        License = (License)LS.Controllers.CacheController.GetFromCache(Enums.CacheItem.License);
    }
}
