/*
 * Page code-behind whose load handler does nothing, so loading runs no setup.
 */
using System;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Models.Azure;

public partial class Asset_Azure_Disks : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
