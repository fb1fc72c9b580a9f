using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models;
using LS.Models.Helpdesk;
using Newtonsoft.Json;

namespace LS.WS.Exclude
{
    /// <summary>
    /// What the page header shows and refreshes (helpdesk/refreshcache.aspx, as JSON): tickets
    /// no agent has taken, unseen ticket changes, event reminders, mail servers and scan
    /// servers with errors, ticket counts of the tabs.
    /// </summary>
    public class JsHelpdeskCache
    {
        public JsHelpdeskCache()
        {
            Unassigned = new Dictionary<int, UnassignedNotification>();
            Notifications = new Dictionary<int, Notification>();
            EventReminders = new List<EventNotification>();
            Mailservers = new List<string[]>();
            ScanServerErrorList = new ConcurrentBag<ScanServerError>();
            TabTicketCount = new Dictionary<string, int>();
        }

        public bool BuildingIndex { get; set; }
        public Dictionary<int, UnassignedNotification> Unassigned { get; set; }
        public Dictionary<int, Notification> Notifications { get; set; }
        public List<EventNotification> EventReminders { get; set; }
        public List<string[]> Mailservers { get; set; }
        public ConcurrentBag<ScanServerError> ScanServerErrorList { get; set; }
        public Dictionary<string, int> TabTicketCount { get; set; }

        /// <summary>
        /// The mail servers with errors: [server, error] pairs.
        /// </summary>
        public void SetMailservers(List<string[]> mailservers)
        {
            Mailservers = mailservers ?? new List<string[]>();
        }

        public string GetJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// The header data of an agent: the open tickets that no agent has taken (tickets that
        /// are not spam and whose state is not closed).
        /// </summary>
        internal static JsHelpdeskCache Build(User user)
        {
            var cache = new JsHelpdeskCache();
            if (!user.IsAgent())
            {
                return cache;
            }
            DataTable unassigned = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.tickettypeid, htblticket.priority FROM htblticket
                INNER JOIN htblticketstates ON htblticket.ticketstateid = htblticketstates.ticketstateid
                WHERE htblticket.agentid IS NULL AND htblticket.spam <> 1 AND htblticketstates.statuscode <> 4");
            Dictionary<int, Priority> priorities = Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities();
            foreach (DataRow row in unassigned.Rows)
            {
                var ticket = new UnassignedNotification { TicketID = Convert.ToInt32(row["ticketid"]), Subject = Utils.FixDbNull<string>(row["subject"]), Date = Utils.FixDbNull<DateTime>(row["date"]) };
                ticket.TicketType = Controllers.Helpdesk.TicketTypeController.GetCachedTicketType(Utils.FixDbNull<int>(row["tickettypeid"])) ?? new TicketType();
                Priority priority;
                ticket.Priority = priorities.TryGetValue(Utils.FixDbNull<int>(row["priority"]), out priority) ? priority : new Priority();
                ticket.Icon = ticket.TicketType.Icon;
                cache.Unassigned[ticket.TicketID] = ticket;
            }
            return cache;
        }
    }
}
