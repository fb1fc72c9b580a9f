using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using Newtonsoft.Json;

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
            if (context.Request["action"] == "changestates")
            {
                context.Response.Write(ChangeStates(context.Request).GetJson());
            }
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
                    TicketController.AddHistory(ticketId, Enums.HistoryType.StatusChanged, null);
                }
            }
            result.AddedRows.Add(new[] { state.GetNameTranslation(User.Current().Lang), HelpdeskActions.GetStateStyle(stateId.ToString(), ""), stateId.ToString() });
            return result;
        }
    }
}
