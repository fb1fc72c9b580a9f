using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

/// <summary>
/// Code-behind of the ticket list (helpdesk/Tickets.aspx), which the helpdesk menu, the tickets widget and the
/// helpdesk home link and whose script is js/Tickets.js.aspx. An agent sees one of his tabs (fid; a new one with
/// newtab=1, one showing the saved filter ff), a user who is no agent his own tickets. The links' filters replace
/// the tab's: the state tst (-1 every state but closed), the agent (or else user) of user id uid, the ticket type
/// type and the search text srch. The first page of the tickets is written with the page; the script reads the
/// next pages and other filters from HelpdeskActions.aspx?action=alltickets.
/// </summary>
public class helpdesk_Tickets : LS.NoViewStatePage
{
    public bool isagent;
    /// <summary>The tab shown (the script's filtertabid).</summary>
    public int tabid;
    /// <summary>The saved filter the tab shows (0 none) and the tab's title.</summary>
    public int filterid;
    public string title = "";
    public Dictionary<string, string> options = new Dictionary<string, string>();
    public List<string[]> rows = new List<string[]>();
    public int total;
    public int top;
    public int sort;
    public string order = "desc";
    public Dictionary<int, DataRow> tabs = new Dictionary<int, DataRow>();
    public DataTable filters = new DataTable();
    public List<State> states;
    public List<TicketType> types;
    public List<Priority> priorities;
    public List<Team> teams;
    public List<HDSource> sources;

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = LS.User.Current();
        isagent = user.IsAgent();
        if (isagent)
        {
            int savedFilter;
            if (Request["newtab"] == "1")
            {
                tabid = TicketListController.OpenTab(-2, "0", "");
            }
            else if (int.TryParse(Request["ff"], out savedFilter) && savedFilter > 0)
            {
                tabid = TicketListController.FindTab(savedFilter);
                DataRow saved = TicketListController.GetFilters().Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["filterid"], CultureInfo.InvariantCulture) == savedFilter);
                if (tabid < 0)
                {
                    tabid = saved == null ? 0 : TicketListController.OpenTab(savedFilter, Convert.ToString(saved["title"], CultureInfo.InvariantCulture), Convert.ToString(saved["options"], CultureInfo.InvariantCulture));
                }
            }
            else if (!int.TryParse(Request["fid"], out tabid) || TicketListController.GetTab(tabid) == null)
            {
                tabid = 0;
            }
            options = TicketListController.ParseOptions(Convert.ToString(TicketListController.GetTab(tabid)["options"], CultureInfo.InvariantCulture));
        }
        Dictionary<string, string> linked = LinkedOptions();
        if (linked.Count > 0)
        {
            options = linked;
        }
        KeyValuePair<int, string> shown = isagent ? TicketListController.SetTabOptions(tabid, options) : new KeyValuePair<int, string>(-2, Tr.Do("My tickets"));
        filterid = Math.Max(shown.Key, 0);
        title = shown.Value;

        rows = TicketListController.GetTickets(options, 1, out total);
        sort = int.TryParse(TicketListController.Option(options, "sort"), out sort) && sort >= 1 && sort <= TicketListController.SortColumns.Length ? sort : 1;
        top = int.TryParse(TicketListController.Option(options, "top"), out top) && top > 0 ? top : 25;
        order = TicketListController.Option(options, "order") == "asc" ? "asc" : "desc";
        if (isagent)
        {
            lock (user.TabsLock)
            {
                tabs = user.Tabs.ToDictionary(t => t.Key, t => t.Value);
            }
            filters = TicketListController.GetFilters();
        }
        states = StateController.GetClonedCachedStates().Values.Where(s => s.Active != 0).OrderBy(s => s.Order).ToList();
        types = TicketTypeController.GetClonedCachedTicketTypes().Values.Where(t => t.Enabled).OrderBy(t => t.Position).ToList();
        priorities = PriorityController.GetClonedCachedPriorities().Values.Where(p => p.Active != 0).OrderBy(p => p.SortOrder).ToList();
        teams = TeamController.GetClonedCachedTeams().Values.OrderBy(t => t.Name).ToList();
        sources = HDSourceController.GetClonedCachedSources().Values.Where(s => s.Hide == 0).OrderBy(s => s.Position).ToList();
    }

    /// <summary>The filters the link gives (tst, uid, type, srch); none without them.</summary>
    private Dictionary<string, string> LinkedOptions()
    {
        var linked = new Dictionary<string, string>();
        int state, userId, type;
        if (int.TryParse(Request["tst"], out state))
        {
            linked["statusfilters"] = TicketListController.ToList(state == -1
                ? StateController.GetClonedCachedStates().Values.Where(s => s.StatusCode != 4).Select(s => s.TicketStateID.ToString(CultureInfo.InvariantCulture))
                : new[] { state.ToString(CultureInfo.InvariantCulture) });
        }
        if (int.TryParse(Request["uid"], out userId))
        {
            DataTable user = DB.ExecuteDataset("SELECT htblusers.name, htblagents.agentid FROM htblusers LEFT OUTER JOIN htblagents ON htblagents.userid = htblusers.userid WHERE htblusers.userid = @userid",
                DB.NewDBParameter("@userid", userId));
            if (user.Rows.Count > 0)
            {
                linked[user.Rows[0]["agentid"] == DBNull.Value ? "clientfilters" : "agentfilters"] = TicketListController.ToList(new[] { Convert.ToString(user.Rows[0]["name"], CultureInfo.InvariantCulture) });
            }
        }
        if (int.TryParse(Request["type"], out type))
        {
            linked["typefilters"] = TicketListController.ToList(new[] { type.ToString(CultureInfo.InvariantCulture) });
        }
        if (!string.IsNullOrEmpty(Request["srch"]))
        {
            // The menus' search boxes send the text HTML-encoded, as the list's script posts it.
            linked["search"] = Request["srch"];
        }
        return linked;
    }

    /// <summary>Whether the list option holds the id or name.</summary>
    public bool Checked(string list, object key)
    {
        return TicketListController.Keys(TicketListController.Option(options, list)).Contains(Convert.ToString(key, CultureInfo.InvariantCulture));
    }
}
