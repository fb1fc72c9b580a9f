/*
 * Page code-behind with an empty load handler.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using LS;
using LS.BLL;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Models;
using LS.Models.Azure;
using LS.ViewModels.Shared;

public partial class Asset_Azure_Network : System.Web.UI.Page
{
    /// <summary>
    /// Nothing is fetched or set up when this page loads.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
