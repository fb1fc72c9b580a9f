using System;
using LS;
using LS.Controllers.Exchange;
using LS.DAL;
using LS.Models.Exchange;

public partial class UserExchange : System.Web.UI.Page
{
    /// <summary>
    /// The Exchange user of the tab's user ("userdomain", "username", "email"); null when Exchange does not know it.
    /// </summary>
    public ExchangeUser UserExchangeData;

    protected void Page_Load(object sender, EventArgs e)
    {
        UserExchangeData = new ExchangeController(new ExchangeRepository()).GetUser(Request["userdomain"], Request["username"], Request["email"]);
    }
}
