using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Controllers.Exchange;
using LS.DAL;
using LS.Models.Exchange;

/// <summary>
/// Code-behind of the Exchange widget (~/widgets/exchangefullestmailboxes.aspx): the largest
/// mailboxes, optionally of one e-mail domain. The settings "domainfilter" and "topmailboxes"
/// (at most 50, 10 when not set) arrive as the widget form's fields (Data).
/// </summary>
public class Widgets_ExchangeFullestMailboxes : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    protected Button save;
    protected HtmlForm WidgetForm;
    public string DomainFilter = "";
    public string TopMailboxes = "10";
    public List<ExchangeMailbox> FullestMailboxes = new List<ExchangeMailbox>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.WidgetSettings.KeepFormData(this);
        string formData = Request.QueryString["Data"];
        if (formData != null)
        {
            foreach (string item in formData.Split('&'))
            {
                string[] pair = item.Split('=');
                string value = pair.Length > 1 ? HttpUtility.UrlDecode(pair[1]) : "";
                if (pair[0] == "domainfilter")
                {
                    DomainFilter = value.Trim();
                }
                if (pair[0] == "topmailboxes")
                {
                    TopMailboxes = value.Trim();
                }
            }
        }

        int top;
        if (!int.TryParse(TopMailboxes, out top) || top < 1)
        {
            top = 10;
        }
        top = Math.Min(top, 50);
        TopMailboxes = top.ToString();
        FullestMailboxes = new ExchangeController(new ExchangeRepository()).GetFullestMailboxes(top, DomainFilter);
    }
}
