using System;

/// <summary>
/// Code-behind of helpdesk/HelpdeskActions2.aspx, the ticket actions that the ticket list and the
/// ticket page post (LS.WS.HelpdeskActions2).
/// </summary>
public class helpdesk_HelpdeskActions2 : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.HelpdeskActions2.Load();
    }
}
