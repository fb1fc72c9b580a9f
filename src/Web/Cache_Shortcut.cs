/*
 * A partial ASP.NET page class with no state here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;
using LS.Models.Helpdesk;


public partial class Cache_Shortcut : System.Web.UI.Page
{
    /// <summary>
    /// Its Load handler does no work.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
