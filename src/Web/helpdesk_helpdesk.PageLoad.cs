using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;

public partial class helpdesk_helpdesk
{
    public Dictionary<int, LS.Models.Helpdesk.News> news;
    /// <summary>
    /// The computer the user works at ("domain\name"): the asset last seen at the request's
    /// address; empty when there is none.
    /// </summary>
    public string usercomputer = "";

    /// <summary>
    /// Loads what the helpdesk pages read from their master: the helpdesk setup and look, the
    /// ticket types, priorities, sources and news, and the user's computer.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable setup = Application["hdsetup"] as DataTable;
        hdSettings = setup != null && setup.Rows.Count > 0 ? setup.Rows[0] : null;
        DataTable look = Application["hdlook"] as DataTable;
        hdlook = look != null && look.Rows.Count > 0 ? look.Rows[0] : null;
        filteredtickettypes = TicketTypeController.GetClonedCachedTicketTypes().OrderBy(t => t.Value.Position).ToDictionary(t => t.Key, t => t.Value);
        priorities = PriorityController.GetClonedCachedPriorities();
        hdsource = HDSourceController.GetClonedCachedSources();
        news = NewsController.GetClonedCachedNews();
        DataTable computer = DB.ExecuteDataset("SELECT TOP 1 Domain, AssetName FROM tblAssets WHERE IPAddress = @ip ORDER BY Lastseen DESC",
            DB.NewDBParameter("@ip", Request.UserHostAddress));
        if (computer.Rows.Count > 0)
        {
            usercomputer = computer.Rows[0]["Domain"] + "\\" + computer.Rows[0]["AssetName"];
        }
    }
}
