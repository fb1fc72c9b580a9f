/*
 * A partial ASP.NET page class whose code here holds no fields or state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;

public partial class Cache_CustomField : System.Web.UI.Page
{
    /// <summary>
    /// The Load handler is empty, so loading changes nothing here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
