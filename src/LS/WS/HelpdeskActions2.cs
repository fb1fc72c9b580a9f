using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineMex.BL.Mailing;

namespace LS.WS
{
    /// <summary>
    /// helpdesk/HelpdeskActions2.aspx, the actions the ticket list and the ticket page post, and
    /// the start of the helpdesk pages: the login check and the tabs the user had open.
    /// </summary>
    public static class HelpdeskActions2
    {
        /// <summary>
        /// Sends a visitor who is not signed in (by Windows or the login form) to the login page,
        /// remembering the page.
        /// </summary>
        public static void HdPagePreInit(Page page)
        {
            HttpContext context = HttpContext.Current;
            if (context.User != null && context.User.Identity.IsAuthenticated)
            {
                return;
            }
            if (context.Session != null && context.Session["Webuser"] != null && User.Current().CustomAuth)
            {
                return;
            }
            HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);
            context.Response.Redirect(General.PathPrefix() + "login.aspx");
        }

        /// <summary>
        /// The ticket tabs the user had open (Session["prevtabs"], comma-separated ids); an empty
        /// entry when there are none.
        /// </summary>
        public static string[] GetPrevTabs()
        {
            HttpContext context = HttpContext.Current;
            string tabs = context == null || context.Session == null ? null : context.Session["prevtabs"] as string;
            return string.IsNullOrEmpty(tabs) ? new[] { "" } : new[] { tabs };
        }

        public static void Load()
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            switch (request["action"])
            {
                case "changestates":
                    context.Response.Write(ChangeStates(request).GetJson());
                    break;
                case "refreshsessionfilter":
                    context.Response.Write(RefreshSessionFilter(request).GetJson());
                    break;
                case "checkfilteropen":
                    int filterId;
                    int tab = int.TryParse(request.Form["filterid"], out filterId) && filterId > 0 ? TicketListController.FindTab(filterId) : -1;
                    context.Response.Write(new JsReturnObject { Emsg = tab < 0 ? "" : tab.ToString(CultureInfo.InvariantCulture) }.GetJson());
                    break;
                case "addcustomfilter":
                    context.Response.Write(request.HttpMethod == "POST" ? AddCustomFilter(request).GetJson() : FilterTitleForm());
                    break;
                case "delcustomticketfilter":
                    context.Response.Write(DeleteCustomFilter(request).GetJson());
                    break;
                case "mergetickets":
                    context.Response.Write(request.HttpMethod == "POST" ? MergeTickets(request).GetJson() : MergeForm(request));
                    break;
                case "declarespam":
                    General.ValidateCsrf();
                    context.Response.Write(TicketActions.SetSpam(TicketActions.Editable(new[] { request["tid"] }), true).GetJson());
                    break;
                case "merge":
                    context.Response.Write(request.HttpMethod == "POST" ? MergeTicket(request).GetJson() : MergeIntoForm());
                    break;
                case "closeticket":
                    context.Response.Write(request.HttpMethod == "POST" ? CloseTicket(request).GetJson() : "");
                    break;
            }
        }

        /// <summary>
        /// refreshsessionfilter&amp;fid=...: the ticket list's tab keeps the filter options it posts (with page size and
        /// sort). AddedRows[0] is the filter it shows (-1 a filter not saved, -2 none) and the tab's title.
        /// </summary>
        private static JsReturnObject RefreshSessionFilter(HttpRequest request)
        {
            var result = new JsReturnObject();
            int tabId;
            KeyValuePair<int, string> filter = User.Current().IsAgent() && int.TryParse(request["fid"], out tabId)
                ? TicketListController.SetTabOptions(tabId, TicketListController.ReadOptions(request))
                : new KeyValuePair<int, string>(-2, Tr.Do("My tickets"));
            result.AddedRows.Add(new[] { filter.Key.ToString(CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(filter.Value) });
            return result;
        }

        /// <summary>The dialog of addcustomfilter: the new filter's title.</summary>
        private static string FilterTitleForm()
        {
            return "<form id=\"frmaddcustomfilter\" class=\"frmConfigPopup\" method=\"post\"><table><tr><td><label for=\"filtertitle\">" + Tr.Do("Title", Tr.TranslationEncoding.Html)
                + ":</label></td><td><input type=\"text\" id=\"filtertitle\" name=\"filtertitle\" class=\"required\" style=\"width: 300px;\"/></td></tr></table></form>";
        }

        /// <summary>
        /// addcustomfilter&amp;fid=... posted: the filter options (JSON, posted under the dialog's button name, "Save")
        /// are saved under the title as a filter of the agent, which the tab then shows. AddedRows[0] is the filter's
        /// id and title.
        /// </summary>
        private static JsReturnObject AddCustomFilter(HttpRequest request)
        {
            var result = new JsReturnObject();
            string title = (request.Form["filtertitle"] ?? "").Trim();
            string posted = request.Form[Tr.Do("Save")];
            if (title == "" || string.IsNullOrEmpty(posted) || !User.Current().IsAgent())
            {
                result.Error = true;
                result.Emsg = Tr.Do("Please fill in a title");
                return result;
            }
            var options = new Dictionary<string, string>();
            foreach (KeyValuePair<string, JToken> option in JObject.Parse(posted))
            {
                options[option.Key] = option.Value.ToString();
            }
            options = TicketListController.ReadOptions(options);
            int filterId = TicketListController.SaveFilter(title, options);
            int tabId;
            if (int.TryParse(request["fid"], out tabId))
            {
                TicketListController.SetTabOptions(tabId, options);
            }
            result.AddedRows.Add(new[] { filterId.ToString(CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(title) });
            return result;
        }

        /// <summary>
        /// delcustomticketfilter&amp;id=...: deletes the agent's saved filter; the tabs that showed it close (the first
        /// tab shows all tickets instead).
        /// </summary>
        private static JsReturnObject DeleteCustomFilter(HttpRequest request)
        {
            var result = new JsReturnObject();
            int filterId;
            if (!int.TryParse(request["id"], out filterId) || DB.ExecuteNonQuery("DELETE FROM htblcustomticketfilters WHERE filterid = @filterid AND agentid = @agentid",
                DB.NewDBParameter("@filterid", filterId), DB.NewDBParameter("@agentid", User.Current().AgentId)) < 1)
            {
                result.Error = true;
                result.Emsg = Tr.Do("The filter was not found");
                return result;
            }
            for (int tab = TicketListController.FindTab(filterId); tab >= 0; tab = TicketListController.FindTab(filterId))
            {
                if (tab == 0)
                {
                    TicketListController.SetTabOptions(0, new Dictionary<string, string>());
                }
                else
                {
                    lock (User.Current().TabsLock)
                    {
                        User.Current().Tabs.Remove(tab);
                    }
                }
            }
            return result;
        }

        /// <summary>The dialog of mergetickets&amp;ids=1-2-...: the ticket the others are merged into.</summary>
        private static string MergeForm(HttpRequest request)
        {
            var form = new System.Text.StringBuilder("<form id=\"frmmergetickets\" class=\"frmConfigPopup\" method=\"post\"><p>" + Tr.Do("Merge into", Tr.TranslationEncoding.Html) + ":</p><table>");
            string check = " checked=\"checked\"";
            foreach (int ticketId in MergeIds(request))
            {
                string id = ticketId.ToString(CultureInfo.InvariantCulture);
                form.Append("<tr><td><input type=\"radio\" name=\"parentid\" id=\"parentid" + id + "\" value=\"" + id + "\"" + check
                    + "/></td><td><label for=\"parentid" + id + "\">#" + id + ": " + HttpUtility.HtmlEncode(DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketId)))
                    + "</label></td></tr>");
                check = "";
            }
            return form.Append("</table></form>").ToString();
        }

        private static List<int> MergeIds(HttpRequest request)
        {
            var ids = new List<int>();
            foreach (string id in (request.QueryString["ids"] ?? "").Split('-'))
            {
                int ticketId;
                if (int.TryParse(id, out ticketId) && TicketController.HasEditRights(ticketId) && !ids.Contains(ticketId))
                {
                    ids.Add(ticketId);
                }
            }
            return ids;
        }

        /// <summary>
        /// mergetickets&amp;ids=... posted with parentid: the other tickets are merged into the parent ticket (MergeInto). ReturnValues["parentid"] is the parent.
        /// </summary>
        private static JsReturnObject MergeTickets(HttpRequest request)
        {
            var result = new JsReturnObject();
            List<int> ids = MergeIds(request);
            int parent;
            if (ids.Count < 2 || !int.TryParse(request.Form["parentid"], out parent) || !ids.Contains(parent))
            {
                result.Error = true;
                result.Emsg = Tr.Do("Select two or more tickets you may edit, and the ticket to merge them into");
                return result;
            }
            foreach (int child in ids.Where(id => id != parent))
            {
                MergeInto(parent, child);
            }
            result.ReturnValues = new Dictionary<string, object> { { "parentid", parent } };
            return result;
        }

        /// <summary>
        /// Merges a ticket into another: its notes (its description as a public note), files, assets and CC users move
        /// to the parent, which gets the history row Merged, and the ticket is deleted.
        /// </summary>
        private static void MergeInto(int parent, int child)
        {
            DB.ExecuteNonQuery("UPDATE htblnotes SET notetype = 1 WHERE ticketid = @child AND notetype = 3", DB.NewDBParameter("@child", child));
            DB.ExecuteNonQuery("UPDATE nt_tickets_attachment SET noteid = (SELECT noteid FROM htblattachements a WHERE a.attachmentid = nt_tickets_attachment.attachmentid) WHERE TicketID = @child AND noteid IS NULL",
                DB.NewDBParameter("@child", child));
            DB.ExecuteNonQuery("UPDATE htblnotes SET ticketid = @parent WHERE ticketid = @child", DB.NewDBParameter("@parent", parent), DB.NewDBParameter("@child", child));
            DB.ExecuteNonQuery("UPDATE nt_tickets_attachment SET TicketID = @parent WHERE TicketID = @child", DB.NewDBParameter("@parent", parent), DB.NewDBParameter("@child", child));
            DB.ExecuteNonQuery("UPDATE htblticketasset SET ticketid = @parent WHERE ticketid = @child", DB.NewDBParameter("@parent", parent), DB.NewDBParameter("@child", child));
            DB.ExecuteNonQuery("UPDATE htblticketuserrelation SET ticketid = @parent WHERE ticketid = @child AND userid NOT IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @parent)",
                DB.NewDBParameter("@parent", parent), DB.NewDBParameter("@child", child));
            DB.ExecuteNonQuery("DELETE FROM htblticketuserrelation WHERE ticketid = @child; DELETE FROM htblticketteam WHERE ticketid = @child; DELETE FROM htblticket WHERE ticketid = @child",
                DB.NewDBParameter("@child", child));
            TicketController.AddHistory(parent, HistoryType.Merged, null, new Dictionary<string, object> { { "Type", child } });
        }

        /// <summary>The dialog of merge&amp;id=...: the number of the ticket the ticket is merged into.</summary>
        private static string MergeIntoForm()
        {
            return "<form id=\"frmmergeticket\" class=\"frmConfigPopup\" method=\"post\"><table><tr><td><label for=\"mergeinto\">" + Tr.Do("Merge into ticket", Tr.TranslationEncoding.Html)
                + ": #</label></td><td><input type=\"text\" id=\"mergeinto\" name=\"mergeinto\" class=\"required number\" style=\"width: 100px;\"/></td></tr></table></form>";
        }

        /// <summary>
        /// merge&amp;id=... posted with mergeinto: the ticket is merged into that ticket (both editable). Emsg is that
        /// ticket, which the page opens.
        /// </summary>
        private static JsReturnObject MergeTicket(HttpRequest request)
        {
            int child, parent;
            if (!int.TryParse(request.QueryString["id"], out child) || !int.TryParse((request.Form["mergeinto"] ?? "").Trim().TrimStart('#'), out parent) || parent == child
                || !TicketController.HasEditRights(child) || !TicketController.HasEditRights(parent))
            {
                return new JsReturnObject { Error = true, Emsg = Tr.Do("Fill in the number of another ticket you may edit") };
            }
            MergeInto(parent, child);
            return new JsReturnObject { Emsg = parent.ToString(CultureInfo.InvariantCulture) };
        }

        /// <summary>closeticket&amp;id=...: the ticket is closed (state 1), with its history row.</summary>
        private static JsReturnObject CloseTicket(HttpRequest request)
        {
            int ticketId;
            if (!int.TryParse(request["id"], out ticketId) || !TicketController.HasEditRights(ticketId))
            {
                return new JsReturnObject { Error = true, Emsg = Tr.Do("You are not allowed to perform this action") };
            }
            DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = 1 WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketId));
            TicketController.AddHistory(ticketId, HistoryType.StatusChanged, null);
            return new JsReturnObject();
        }

        /// <summary>
        /// changestates&amp;state=...: the tickets posted as the keys of "change" (a JSON object)
        /// that the user may edit get the state, each with its history row. AddedRows[0] is the
        /// state's name, style and id, which the pages show on the changed tickets.
        /// </summary>
        private static JsReturnObject ChangeStates(HttpRequest request)
        {
            var result = new JsReturnObject();
            int stateId;
            State state = int.TryParse(request["state"], out stateId) ? StateController.GetCachedState(stateId) : null;
            if (state == null)
            {
                result.Error = true;
                result.Emsg = Tr.Do("Unknown state");
                return result;
            }
            var tickets = JsonConvert.DeserializeObject<Dictionary<string, string>>(request.Form["change"] ?? "{}");
            foreach (string ticket in tickets.Keys)
            {
                int ticketId;
                if (int.TryParse(ticket, out ticketId) && TicketController.HasEditRights(ticketId))
                {
                    DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @state WHERE ticketid = @ticketid", DB.NewDBParameter("@state", stateId), DB.NewDBParameter("@ticketid", ticketId));
                    TicketController.AddHistory(ticketId, HistoryType.StatusChanged, null);
                }
            }
            result.AddedRows.Add(new[] { state.GetNameTranslation(User.Current().Lang), HelpdeskActions.GetStateStyle(stateId.ToString(), ""), stateId.ToString() });
            return result;
        }
    }
}
