/*
 * Reads the cached license on each load so the page markup can read it through a public field.
 */
using System;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models.AWS;

public partial class Asset_Aws_Subnets : Page
{
    public AwsContainer AwsContainer { get; set; }
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Casting null gives null, not an exception.
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
