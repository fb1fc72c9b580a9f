using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// The agent tracker widget: for each chosen agent (one agent, two agents or a team) over a
    /// date range (fixed dates, or the last days chosen in rangeselect): tickets closed and
    /// tickets taken, the share of tickets within their SLA, ticket subscriptions by kind, the
    /// average time worked a day, the tickets most and least worked on, response and resolution
    /// times, and a chart (selectreport 1: public notes a day, 2: ticket types solved). Times are
    /// in seconds; a ticket pair is ("seconds, ticketid", subject).
    /// </summary>
    public static class AgentTracker
    {
        private const string AgentTickets = "FROM htblticket WHERE htblticket.agentid = @agentId AND htblticket.date >= @from AND htblticket.date < @to";

        public static void Load(ref HtmlForm WidgetForm, ref DropDownList selectteams, ref DropDownList selectagent, ref DropDownList selectagent2, ref DropDownList selectreport,
            ref RadioButtonList charttype, ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref string error, ref List<DataTable> data,
            ref string chartoptions, ref List<List<string>> chartdata, ref List<string> legend, ref List<string> ticks, ref string datestart, ref string dateend,
            ref TextBox txtrange1, ref TextBox txtrange2, ref CheckBox chkagentdata, ref List<DataTable> agentdata, ref bool today, ref List<DataTable> subscriptions,
            ref List<int> avgwork, ref List<string> agentslist, ref List<DataTable> tabledata, ref List<Tuple<string, string>> mostworkedon, ref List<Tuple<string, string>> leastworkedon,
            ref List<int> avgresponse, ref HtmlSelect rangeselect, ref HtmlInputRadioButton rangeTypeAT1, ref HtmlInputRadioButton rangeTypeAT2, ref List<Tuple<string, string>> bestresponse,
            ref List<Tuple<string, string>> worstresponse, ref List<int> avgresolution, ref List<int> slapercentage, ref string date1, ref string date2)
        {
            HttpRequest request = HttpContext.Current.Request;
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();

            FillChoices(selectteams, selectagent, selectagent2, rangeselect);
            if (page.IsPostBack)
            {
                settings.Set("team", request.Form[selectteams.UniqueID] ?? "0");
                settings.Set("agent", request.Form[selectagent.UniqueID] ?? "0");
                settings.Set("agent2", request.Form[selectagent2.UniqueID] ?? "0");
                settings.Set("report", request.Form[selectreport.UniqueID] ?? "0");
                settings.Set("charttype", request.Form[charttype.UniqueID] ?? "Column");
                settings.Set("showdata", request.Form[chkdatatable.UniqueID] != null);
                settings.Set("showlegend", request.Form[chkShowlegend.UniqueID] != null);
                settings.Set("legendposition", request.Form[drplegendposition.UniqueID] ?? "ne");
                settings.Set("agentdata", request.Form[chkagentdata.UniqueID] != null);
                settings.Set("rangetype", request.Form["rangeTypeAT"] ?? "1");
                settings.Set("range", request.Form["rangeselect"] ?? "30");
                settings.Set("date1", request.Form[txtrange1.UniqueID] ?? "");
                settings.Set("date2", request.Form[txtrange2.UniqueID] ?? "");
                settings.Set("today", request.Form["chktoday" + page.TabControlID] != null);
                settings.Save();
            }
            Select(selectteams, settings.Get("team", "0"));
            Select(selectagent, settings.Get("agent", "0"));
            Select(selectagent2, settings.Get("agent2", "0"));
            Select(selectreport, settings.Get("report", "0"));
            Select(charttype, settings.Get("charttype", "Column"));
            Select(drplegendposition, settings.Get("legendposition", "ne"));
            chkdatatable.Checked = settings.GetBool("showdata", false);
            chkShowlegend.Checked = settings.GetBool("showlegend", true);
            chkagentdata.Checked = settings.GetBool("agentdata", true);
            today = settings.GetBool("today", false);
            bool fixedRange = settings.Get("rangetype", "1") == "0";
            rangeTypeAT1.Checked = fixedRange;
            rangeTypeAT2.Checked = !fixedRange;
            string range = settings.Get("range", "30");
            foreach (ListItem item in rangeselect.Items)
            {
                item.Selected = item.Value == range;
            }

            DateTime from = DateTime.Today;
            DateTime to = DateTime.Today;
            string format = User.Current().DateFormat;
            bool fixedDates = fixedRange && DateTime.TryParseExact(settings.Get("date1"), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out from);
            if (fixedDates && !today)
            {
                fixedDates = DateTime.TryParseExact(settings.Get("date2"), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out to);
            }
            if (!fixedDates)
            {
                int days;
                if (!int.TryParse(range, out days) || days <= 0)
                {
                    days = 30;
                }
                to = DateTime.Today;
                from = to.AddDays(-days);
            }
            to = to.AddDays(1);
            date1 = from.ToString(format, CultureInfo.InvariantCulture);
            date2 = to.AddDays(-1).ToString(format, CultureInfo.InvariantCulture);
            txtrange1.Text = settings.Get("date1", date1);
            txtrange2.Text = settings.Get("date2", date2);
            datestart = date1;
            dateend = date2;
            chartoptions = "";

            data = new List<DataTable>();
            chartdata = new List<List<string>>();
            legend = new List<string>();
            ticks = new List<string>();
            agentdata = new List<DataTable>();
            subscriptions = new List<DataTable>();
            avgwork = new List<int>();
            agentslist = new List<string>();
            tabledata = new List<DataTable>();
            mostworkedon = new List<Tuple<string, string>>();
            leastworkedon = new List<Tuple<string, string>>();
            bestresponse = new List<Tuple<string, string>>();
            worstresponse = new List<Tuple<string, string>>();
            avgresponse = new List<int>();
            avgresolution = new List<int>();
            slapercentage = new List<int>();

            List<int> agents = ChosenAgents(settings);
            if (agents.Count == 0)
            {
                error = Tr.Do("Choose an agent or a team in the widget's settings.");
                return;
            }
            string report = selectreport.SelectedValue;
            foreach (int agentId in agents)
            {
                object userId = DB.ExecuteScalar("SELECT userid FROM htblagents WHERE agentid = @agentId", DB.NewDBParameter("@agentId", agentId));
                if (userId == null || userId == DBNull.Value)
                {
                    continue;
                }
                IDbDataParameter[] period = Period(agentId, Convert.ToInt32(userId, CultureInfo.InvariantCulture), from, to);
                agentslist.Add(Convert.ToString(userId, CultureInfo.InvariantCulture));
                agentdata.Add(DB.ExecuteDataset("SELECT COUNT(*) AS cnt " + AgentTickets + " AND htblticket.ticketstateid = 1 UNION ALL SELECT COUNT(*) " + AgentTickets, period));
                subscriptions.Add(DB.ExecuteDataset("SELECT htblticketsubscribers.type, COUNT(*) AS cnt FROM htblticketsubscribers WHERE htblticketsubscribers.agentid = @agentId GROUP BY htblticketsubscribers.type ORDER BY htblticketsubscribers.type", period));
                slapercentage.Add(SlaPercentage(period));
                avgwork.Add(AverageWorkPerDay(period, from, to));
                DataTable worked = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, SUM(htblnotes.timeworked) * 60 AS seconds
FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid
WHERE htblnotes.userid = @userId AND htblnotes.date >= @from AND htblnotes.date < @to
GROUP BY htblticket.ticketid, htblticket.subject ORDER BY seconds DESC", period);
                mostworkedon.Add(TicketPair(worked, 0));
                leastworkedon.Add(TicketPair(worked, worked.Rows.Count - 1));
                DataTable responses = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, DATEDIFF(second, htblticket.date, MIN(htblnotes.date)) AS seconds
FROM htblticket INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid AND htblnotes.userid = @userId
WHERE htblticket.agentid = @agentId AND htblticket.date >= @from AND htblticket.date < @to
GROUP BY htblticket.ticketid, htblticket.subject, htblticket.date ORDER BY seconds", period);
                bestresponse.Add(TicketPair(responses, 0));
                worstresponse.Add(TicketPair(responses, responses.Rows.Count - 1));
                avgresponse.Add(responses.Rows.Count == 0 ? 0 : (int)responses.Rows.Cast<DataRow>().Average(r => Convert.ToDouble(r["seconds"], CultureInfo.InvariantCulture)));
                object resolution = DB.ExecuteScalar(@"SELECT AVG(CAST(DATEDIFF(second, t.date, t.lastnote) AS float)) FROM (
SELECT htblticket.date, MAX(htblnotes.date) AS lastnote FROM htblticket INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid
WHERE htblticket.agentid = @agentId AND htblticket.ticketstateid = 1 AND htblticket.date >= @from AND htblticket.date < @to
GROUP BY htblticket.ticketid, htblticket.date) t", period);
                avgresolution.Add(resolution == null || resolution == DBNull.Value ? 0 : (int)Convert.ToDouble(resolution, CultureInfo.InvariantCulture));

                DataTable chart = report == "1"
                    ? DB.ExecuteDataset(@"SELECT CONVERT(varchar(10), htblnotes.date, 120) AS Day, COUNT(*) AS Notes FROM htblnotes
WHERE htblnotes.userid = @userId AND htblnotes.notetype = 1 AND htblnotes.date >= @from AND htblnotes.date < @to
GROUP BY CONVERT(varchar(10), htblnotes.date, 120) ORDER BY Day", period)
                    : report == "2"
                        ? DB.ExecuteDataset(@"SELECT htbltickettypes.typename AS Type, COUNT(*) AS Tickets FROM htblticket INNER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid
WHERE htblticket.agentid = @agentId AND htblticket.ticketstateid = 1 AND htblticket.date >= @from AND htblticket.date < @to
GROUP BY htbltickettypes.typename ORDER BY Tickets DESC", period)
                        : new DataTable();
                data.Add(chart);
                tabledata.Add(chart);
                string name = Convert.ToString(DB.ExecuteScalar("SELECT name FROM htblusers WHERE userid = @userId", period[1]), CultureInfo.InvariantCulture);
                AddChart(chart, charttype.SelectedValue, name, chartdata, ticks, legend);
            }
        }

        private static void FillChoices(DropDownList teams, DropDownList agent, DropDownList agent2, HtmlSelect rangeselect)
        {
            teams.Items.Clear();
            teams.Items.Add(new ListItem(Tr.Do("No team"), "0"));
            foreach (DataRow row in DB.ExecuteDataset("SELECT teamid, teamname FROM htblteams ORDER BY teamname").Rows)
            {
                teams.Items.Add(new ListItem(Convert.ToString(row["teamname"], CultureInfo.InvariantCulture), Convert.ToString(row["teamid"], CultureInfo.InvariantCulture)));
            }
            DataTable agents = DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblagents.active = 1 ORDER BY htblusers.name");
            foreach (DropDownList list in new[] { agent, agent2 })
            {
                list.Items.Clear();
                list.Items.Add(new ListItem(Tr.Do("No agent"), "0"));
                foreach (DataRow row in agents.Rows)
                {
                    list.Items.Add(new ListItem(Convert.ToString(row["name"], CultureInfo.InvariantCulture), Convert.ToString(row["agentid"], CultureInfo.InvariantCulture)));
                }
            }
            rangeselect.Items.Clear();
            foreach (int days in new[] { 7, 14, 30, 90, 365 })
            {
                rangeselect.Items.Add(new ListItem(Tr.Do("Last") + " " + days + " " + Tr.Do("days"), days.ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// The agents of the chosen team, else the chosen agents.
        /// </summary>
        private static List<int> ChosenAgents(WidgetSettings settings)
        {
            int team = settings.GetInt("team", 0);
            if (team > 0)
            {
                return DB.ExecuteDataset("SELECT agentid FROM htblagentteam WHERE teamid = @teamId", DB.NewDBParameter("@teamId", team)).Rows.Cast<DataRow>()
                    .Select(r => Convert.ToInt32(r["agentid"], CultureInfo.InvariantCulture)).Distinct().ToList();
            }
            return new[] { settings.GetInt("agent", 0), settings.GetInt("agent2", 0) }.Where(a => a > 0).Distinct().ToList();
        }

        private static IDbDataParameter[] Period(int agentId, int userId, DateTime from, DateTime to)
        {
            return new IDbDataParameter[] { DB.NewDBParameter("@agentId", agentId), DB.NewDBParameter("@userId", userId), DB.NewDBParameter("@from", from), DB.NewDBParameter("@to", to) };
        }

        /// <summary>
        /// The share (0-100) of the agent's tickets with an SLA whose deadline is not passed; 100
        /// when none has an SLA.
        /// </summary>
        private static int SlaPercentage(IDbDataParameter[] period)
        {
            DataTable counts = DB.ExecuteDataset(@"SELECT COUNT(*) AS total, SUM(CASE WHEN (CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial ELSE htblticket.slaresolved END) >= GETDATE() THEN 1 ELSE 0 END) AS met
" + AgentTickets + " AND htblticket.slaname IS NOT NULL AND htblticket.slaname <> ''", period);
            if (counts.Rows.Count == 0 || counts.Rows[0]["total"] == DBNull.Value || Convert.ToInt32(counts.Rows[0]["total"], CultureInfo.InvariantCulture) == 0)
            {
                return 100;
            }
            int total = Convert.ToInt32(counts.Rows[0]["total"], CultureInfo.InvariantCulture);
            int met = counts.Rows[0]["met"] == DBNull.Value ? 0 : Convert.ToInt32(counts.Rows[0]["met"], CultureInfo.InvariantCulture);
            return met * 100 / total;
        }

        /// <summary>
        /// The agent's time worked (notes' timeworked, minutes) a day of the range, in seconds;
        /// -1 when none was recorded.
        /// </summary>
        private static int AverageWorkPerDay(IDbDataParameter[] period, DateTime from, DateTime to)
        {
            object minutes = DB.ExecuteScalar("SELECT SUM(htblnotes.timeworked) FROM htblnotes WHERE htblnotes.userid = @userId AND htblnotes.date >= @from AND htblnotes.date < @to", period);
            if (minutes == null || minutes == DBNull.Value)
            {
                return -1;
            }
            double days = Math.Max(1, (to - from).TotalDays);
            return (int)(Convert.ToDouble(minutes, CultureInfo.InvariantCulture) * 60 / days);
        }

        private static Tuple<string, string> TicketPair(DataTable tickets, int row)
        {
            if (row < 0 || row >= tickets.Rows.Count)
            {
                return Tuple.Create("0, 0", "");
            }
            DataRow ticket = tickets.Rows[row];
            return Tuple.Create(Convert.ToString(ticket["seconds"], CultureInfo.InvariantCulture) + ", " + Convert.ToString(ticket["ticketid"], CultureInfo.InvariantCulture),
                Convert.ToString(ticket["subject"], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The chart of one agent as jqPlot arrays: the series (label/value pairs for a pie, the
        /// values otherwise), the ticks and the legend.
        /// </summary>
        private static void AddChart(DataTable chart, string type, string agentName, List<List<string>> chartdata, List<string> ticks, List<string> legend)
        {
            var series = new List<string>();
            if (chart.Rows.Count > 0 && chart.Columns.Count > 1)
            {
                IEnumerable<DataRow> rows = chart.Rows.Cast<DataRow>();
                series.Add(string.Equals(type, "Pie", StringComparison.OrdinalIgnoreCase)
                    ? "[" + string.Join(",", rows.Select(r => "[" + JsString(r[0]) + "," + JsNumber(r[1]) + "]")) + "]"
                    : "[" + string.Join(",", rows.Select(r => JsNumber(r[1]))) + "]");
                ticks.Add("[" + string.Join(",", rows.Select(r => JsString(r[0]))) + "]");
            }
            else
            {
                ticks.Add("[]");
            }
            chartdata.Add(series);
            legend.Add("[" + JsString(agentName) + "]");
        }

        private static void Select(ListControl list, string value)
        {
            ListItem item = list.Items.FindByValue(value ?? "");
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }

        private static string JsString(object value)
        {
            return "\"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(value, CultureInfo.InvariantCulture)) + "\"";
        }

        private static string JsNumber(object value)
        {
            return value == DBNull.Value ? "0" : Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
