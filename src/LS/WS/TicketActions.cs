using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;
using PrineMex.BL.Mailing;

namespace LS.WS
{
    /// <summary>
    /// The changes to tickets that the ticket list's bulk actions (js/Tickets.js) and the ticket page (js/ticket.js)
    /// post to HelpdeskActions.aspx: each takes the tickets (one or more, those the user may edit) and writes the
    /// change with a history row per ticket (Histories), answering as the scripts read it.
    /// </summary>
    public static class TicketActions
    {
        private static readonly DateTime NoDate = new DateTime(1900, 1, 1);

        /// <summary>The tickets of the ids ("7|8", "7,8" or single ids) that the current user may edit, each once.</summary>
        public static List<int> Editable(IEnumerable<string> ids)
        {
            var tickets = new List<int>();
            foreach (string id in ids.Where(i => i != null).SelectMany(i => i.Split('|', ',')))
            {
                int ticketId;
                if (int.TryParse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticketId) && !tickets.Contains(ticketId) && TicketController.HasEditRights(ticketId))
                {
                    tickets.Add(ticketId);
                }
            }
            return tickets;
        }

        private static JsReturnObject Fail(string message)
        {
            return new JsReturnObject { Error = true, Emsg = Tr.Do(message) };
        }

        private static JsReturnObject None(List<int> tickets)
        {
            return tickets.Count == 0 ? Fail("Select one or more tickets you may edit") : null;
        }

        private static void Update(string set, int ticketId, params IDbDataParameter[] values)
        {
            DB.ExecuteNonQuery("UPDATE htblticket SET " + set + " WHERE ticketid = @ticketid", values.Concat(new[] { DB.NewDBParameter("@ticketid", ticketId) }).ToArray());
        }

        /// <summary>
        /// flag / unflag: the row's flag (htblticket.Flagged); an unflagged ticket has no follow-up date. The history row
        /// (Flagged) says flagged or not in Action, as the service writes it and the history tab reads it.
        /// </summary>
        public static JsReturnObject Flag(List<int> tickets, bool flagged)
        {
            foreach (int ticketId in tickets)
            {
                Update(flagged ? "Flagged = 1" : "Flagged = 0, FlaggedDate = @none", ticketId, DB.NewDBParameter("@none", NoDate));
                TicketController.AddHistory(ticketId, HistoryType.Flagged, "Action", flagged ? "1" : "0");
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>
        /// addmultifollowup / addfollowup (length) and the custom follow-up (custfol days): the tickets are flagged
        /// for a follow-up in days (0 today), -1 flagged without a date, -3 no longer flagged. Emsg is the days. The
        /// history row is a Flagged one with Action 1 (0: no longer flagged) and the days in Type, as the service's
        /// follow-up rule writes it and the ticket's history tab reads it.
        /// </summary>
        public static JsReturnObject FollowUp(List<int> tickets, int days)
        {
            if (days < -3 || days == -2)
            {
                return Fail("Unknown follow-up");
            }
            DateTime date = days >= 0 ? DateTime.Today.AddDays(days) : NoDate;
            foreach (int ticketId in tickets)
            {
                Update("Flagged = @flagged, FlaggedDate = @date", ticketId, DB.NewDBParameter("@flagged", days != -3), DB.NewDBParameter("@date", date));
                TicketController.AddHistory(ticketId, HistoryType.Flagged, null, new Dictionary<string, object> { { "Action", days == -3 ? "0" : "1" }, { "Type", days == -3 ? (object)null : days } });
            }
            return None(tickets) ?? new JsReturnObject { Emsg = days.ToString(CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// changesla: the tickets that have an SLA get the time as what is left of the deadline they count down to
        /// (resolvecalc 0 the initial response, slainitial; else the resolution, slaresolved).
        /// </summary>
        public static JsReturnObject ChangeSla(List<int> tickets, TimeSpan left)
        {
            DateTime deadline = DateTime.Now.Add(left);
            foreach (int ticketId in tickets.Where(HasSla))
            {
                Update("slainitial = CASE WHEN resolvecalc = 0 THEN @deadline ELSE slainitial END, slaresolved = CASE WHEN resolvecalc = 0 THEN slaresolved ELSE @deadline END",
                    ticketId, DB.NewDBParameter("@deadline", deadline));
                TicketController.AddHistory(ticketId, HistoryType.TicketSLAtimeincreased, "NewValue", deadline.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
            }
            return None(tickets) ?? new JsReturnObject();
        }

        private static bool HasSla(int ticketId)
        {
            return !string.IsNullOrEmpty(Convert.ToString(DB.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketId))));
        }

        /// <summary>
        /// customsla: the tickets get an SLA of the name with its initial response and resolution deadlines, counted
        /// from now or else from each ticket's date; it counts down to the initial response first. The tree has no
        /// business hours, so both kinds of hours count calendar time.
        /// </summary>
        public static JsReturnObject CustomSla(List<int> tickets, string name, TimeSpan initial, TimeSpan resolve, bool fromNow)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return Fail("Please fill in a name");
            }
            foreach (int ticketId in tickets)
            {
                DateTime start = fromNow ? DateTime.Now : Convert.ToDateTime(DB.ExecuteScalar("SELECT date FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketId)), CultureInfo.InvariantCulture);
                Update("slaname = @name, slainitial = @initial, slaresolved = @resolve, resolvecalc = 0", ticketId, DB.NewDBParameter("@name", name.Trim()),
                    DB.NewDBParameter("@initial", start.Add(initial)), DB.NewDBParameter("@resolve", start.Add(resolve)));
                TicketController.AddHistory(ticketId, HistoryType.CustomSLAadded, "NewValue", name.Trim());
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>removesla: the tickets no longer have an SLA.</summary>
        public static JsReturnObject RemoveSla(List<int> tickets)
        {
            foreach (int ticketId in tickets.Where(HasSla))
            {
                Update("slaname = NULL, slainitial = NULL, slaresolved = NULL", ticketId);
                TicketController.AddHistory(ticketId, HistoryType.SLARemoved, null);
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>spamtickets / declarespam (ignored: htblticket.spam, the list's "Ignored" filter) and despamify.</summary>
        public static JsReturnObject SetSpam(List<int> tickets, bool spam)
        {
            foreach (int ticketId in tickets)
            {
                Update("spam = @spam", ticketId, DB.NewDBParameter("@spam", spam));
                TicketController.AddHistory(ticketId, spam ? HistoryType.DeclaredAsSpam : HistoryType.NotSpam, null);
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>deletetickets: the tickets with the rows keyed on them.</summary>
        public static JsReturnObject Delete(List<int> tickets)
        {
            foreach (int ticketId in tickets)
            {
                DB.ExecuteNonQuery(@"DELETE FROM htblnotes WHERE ticketid = @ticketid; DELETE FROM htblticketasset WHERE ticketid = @ticketid; DELETE FROM htblticketteam WHERE ticketid = @ticketid;
                    DELETE FROM htblticketsubscribers WHERE ticketid = @ticketid; DELETE FROM htblticketuserrelation WHERE ticketid = @ticketid; DELETE FROM htblticketcustomfield WHERE ticketid = @ticketid;
                    DELETE FROM Histories WHERE TicketID = @ticketid; DELETE FROM nt_tickets_events WHERE TicketId = @ticketid; DELETE FROM htblticket WHERE ticketid = @ticketid",
                    DB.NewDBParameter("@ticketid", ticketId));
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>
        /// subscribeself, addmultiplesubscription / addsubscription (agentid "1,2", type in the URL): the agents follow
        /// the tickets as subscribers of the type (1 secondary agent, 2 limited to internal notes, 3 view only); an
        /// agent already subscribed gets the type, a ticket's own agent is not subscribed to it.
        /// </summary>
        public static JsReturnObject Subscribe(List<int> tickets, IEnumerable<int> agents, int type)
        {
            if (type < 1 || type > 3)
            {
                return Fail("Unknown subscriber type");
            }
            List<int> subscribers = agents.Distinct().Where(a => AgentController.GetCachedAgent(a) != null).ToList();
            if (subscribers.Count == 0)
            {
                return Fail("Select an agent");
            }
            foreach (int ticketId in tickets)
            {
                foreach (int agentId in subscribers)
                {
                    Subscribe(ticketId, agentId, type);
                }
            }
            return None(tickets) ?? new JsReturnObject();
        }

        private static void Subscribe(int ticketId, int agentId, int type)
        {
            if (Convert.ToString(DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketId))) == agentId.ToString(CultureInfo.InvariantCulture))
            {
                return;
            }
            if (DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET type = @type WHERE ticketid = @ticketid AND agentid = @agentid",
                DB.NewDBParameter("@type", type), DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@agentid", agentId)) > 0)
            {
                SubscriberHistory(ticketId, HistoryType.Subscribertypealtered, agentId, type);
                return;
            }
            DB.ExecuteNonQuery("INSERT INTO htblticketsubscribers (type, agentid, ticketid) VALUES (@type, @agentid, @ticketid)",
                DB.NewDBParameter("@type", type), DB.NewDBParameter("@agentid", agentId), DB.NewDBParameter("@ticketid", ticketId));
            SubscriberHistory(ticketId, HistoryType.SubscriberAdded, agentId, type);
        }

        /// <summary>
        /// A subscription's history row: the agent in OldValue and the subscriber type in Type, as the service's mails
        /// (usp_getTicketsToMail) and the ticket's history tab read them.
        /// </summary>
        private static void SubscriberHistory(int ticketId, HistoryType history, int agentId, int? type)
        {
            TicketController.AddHistory(ticketId, history, null, new Dictionary<string, object> { { "OldValue", agentId.ToString(CultureInfo.InvariantCulture) }, { "Type", type } });
        }

        /// <summary>removesubscriptions: the agent no longer follows the tickets.</summary>
        public static JsReturnObject Unsubscribe(List<int> tickets, int agentId)
        {
            foreach (int ticketId in tickets)
            {
                if (DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE ticketid = @ticketid AND agentid = @agentid", DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@agentid", agentId)) > 0)
                {
                    SubscriberHistory(ticketId, HistoryType.Subscriberremoved, agentId, null);
                }
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>altersubscription&amp;id=subscriberid&amp;type=...: the subscriber's type, 0 removes him.</summary>
        public static JsReturnObject AlterSubscription(int subscriberId, int type)
        {
            DataTable subscriber = DB.ExecuteDataset("SELECT ticketid, agentid FROM htblticketsubscribers WHERE subscriberid = @id", DB.NewDBParameter("@id", subscriberId));
            if (subscriber.Rows.Count == 0 || type < 0 || type > 3 || Editable(new[] { Convert.ToString(subscriber.Rows[0]["ticketid"], CultureInfo.InvariantCulture) }).Count == 0)
            {
                return Fail("The subscriber was not found");
            }
            int ticketId = Convert.ToInt32(subscriber.Rows[0]["ticketid"], CultureInfo.InvariantCulture);
            int agentId = Convert.ToInt32(subscriber.Rows[0]["agentid"], CultureInfo.InvariantCulture);
            if (type == 0)
            {
                return Unsubscribe(new List<int> { ticketId }, agentId);
            }
            Subscribe(ticketId, agentId, type);
            return new JsReturnObject();
        }

        /// <summary>maychangeteam: whether the user may edit every ticket posted.</summary>
        public static JsReturnObject MayChangeTeam(List<int> tickets, int posted)
        {
            return tickets.Count == 0 || tickets.Count < posted ? Fail("You may not change the team of these tickets") : new JsReturnObject();
        }

        /// <summary>
        /// changeteams: the tickets belong to the team (htblticketteam, htblticket.teamid); an agent who may force
        /// the change follows them as the subscriber type he chose (subscr; 0 not), unless they are his own.
        /// AddedRows[0] is the team's name and colour.
        /// </summary>
        public static JsReturnObject ChangeTeam(List<int> tickets, int teamId, int selfType)
        {
            Team team;
            if (!TeamController.GetClonedCachedTeams().TryGetValue(teamId, out team))
            {
                return Fail("Select a team");
            }
            User user = User.Current();
            foreach (int ticketId in tickets)
            {
                SetTeam(ticketId, teamId);
                if (selfType > 0 && user.IsInRole(Permission.ForceChangeTeam))
                {
                    Subscribe(ticketId, user.AgentId, Math.Min(selfType, 3));
                }
            }
            JsReturnObject result = None(tickets) ?? new JsReturnObject();
            result.AddedRows.Add(new[] { team.GetNameTranslation(user.Lang), team.Color });
            return result;
        }

        /// <summary>
        /// The ticket's team (htblticketteam and htblticket.teamid), with its history row.
        /// </summary>
        public static void SetTeam(int ticketId, int teamId)
        {
            DB.ExecuteNonQuery("DELETE FROM htblticketteam WHERE ticketid = @ticketid; INSERT INTO htblticketteam (teamid, ticketid) VALUES (@teamid, @ticketid)",
                DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@teamid", teamId));
            Update("teamid = @teamid", ticketId, DB.NewDBParameter("@teamid", teamId));
            TicketController.AddHistory(ticketId, HistoryType.TeamChanged, null);
        }

        /// <summary>
        /// changetypes: the tickets get the type, with adjustteam its default team. ReturnValues are the type's name,
        /// icon and colour and (AdjustTeam "1") the team's, which the pages show on the tickets. The tree defines no
        /// SLA that a type or priority selects, so recalculatesla has nothing to recalculate.
        /// </summary>
        public static JsReturnObject ChangeType(List<int> tickets, int typeId, bool adjustTeam)
        {
            TicketType type = TicketTypeController.GetCachedTicketType(typeId);
            if (type == null || !type.Enabled)
            {
                return Fail("Select a ticket type");
            }
            Team team;
            adjustTeam = adjustTeam && TeamController.GetClonedCachedTeams().TryGetValue(type.DefaultTeam, out team);
            foreach (int ticketId in tickets)
            {
                Update("tickettypeid = @typeid", ticketId, DB.NewDBParameter("@typeid", typeId));
                TicketController.AddHistory(ticketId, HistoryType.TypeChanged, null);
                if (adjustTeam)
                {
                    SetTeam(ticketId, type.DefaultTeam);
                }
            }
            JsReturnObject result = None(tickets) ?? new JsReturnObject();
            var lang = User.Current().Lang;
            Team adjusted = adjustTeam ? TeamController.GetClonedCachedTeams()[type.DefaultTeam] : null;
            result.ReturnValues = new Dictionary<string, object>
            {
                { "TypeName", type.GetNameTranslation(lang) }, { "TypeIcon", type.Icon }, { "TypeColor", type.Color }, { "AdjustTeam", adjustTeam ? "1" : "0" },
                { "TeamName", adjusted == null ? "" : adjusted.GetNameTranslation(lang) }, { "TeamColor", adjusted == null ? "" : adjusted.Color }
            };
            return result;
        }

        /// <summary>changepriorities: the tickets get the priority; AddedRows[0] is its name and colour.</summary>
        public static JsReturnObject ChangePriority(List<int> tickets, int priorityId)
        {
            Priority priority;
            if (!PriorityController.GetClonedCachedPriorities().TryGetValue(priorityId, out priority))
            {
                return Fail("Select a priority");
            }
            foreach (int ticketId in tickets)
            {
                Update("priority = @priority", ticketId, DB.NewDBParameter("@priority", priorityId));
                TicketController.AddHistory(ticketId, HistoryType.PriorityChanged, null);
            }
            JsReturnObject result = None(tickets) ?? new JsReturnObject();
            result.AddedRows.Add(new[] { priority.GetNameTranslation(User.Current().Lang), priority.Color });
            return result;
        }

        /// <summary>setpersonal&amp;type=1/0: the tickets' mails name their agent (htblticket.IsPersonal) or not.</summary>
        public static JsReturnObject SetPersonal(List<int> tickets, bool personal)
        {
            foreach (int ticketId in tickets)
            {
                Update("IsPersonal = @personal", ticketId, DB.NewDBParameter("@personal", personal));
                TicketController.AddHistory(ticketId, personal ? HistoryType.SetPersonal : HistoryType.UnsetPersonal, null);
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>unassignall / unassign: the tickets have no agent; the history row names the agent they had (AgentID2).</summary>
        public static JsReturnObject Unassign(List<int> tickets)
        {
            foreach (int ticketId in tickets)
            {
                object previous = DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketId));
                Update("agentid = NULL", ticketId);
                TicketController.AddHistory(ticketId, HistoryType.Unassigned, "AgentID2", previous);
            }
            return None(tickets) ?? new JsReturnObject();
        }

        /// <summary>
        /// The assign dialog (assigntickets; me=1 oneself): the tickets get the agent. The current user follows the
        /// tickets he hands over as the subscriber type selfType, their previous agents as previousType (0 not).
        /// AddedRows[0] is the agent's id and name.
        /// </summary>
        public static JsReturnObject Assign(List<int> tickets, int agentId, int selfType, int previousType)
        {
            Agent agent = AgentController.GetCachedAgent(agentId);
            if (agent == null || !agent.Active)
            {
                return Fail("Select an agent");
            }
            int me = User.Current().AgentId;
            foreach (int ticketId in tickets)
            {
                object previous = DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketId));
                Update("agentid = @agentid", ticketId, DB.NewDBParameter("@agentid", agentId));
                TicketController.AddHistory(ticketId, HistoryType.AgentAssigned, "AgentID2", agentId);
                if (selfType > 0 && selfType <= 3 && me != agentId)
                {
                    Subscribe(ticketId, me, selfType);
                }
                if (previousType > 0 && previousType <= 3 && previous != null && previous != DBNull.Value && Convert.ToInt32(previous, CultureInfo.InvariantCulture) != agentId)
                {
                    Subscribe(ticketId, Convert.ToInt32(previous, CultureInfo.InvariantCulture), previousType);
                }
            }
            JsReturnObject result = None(tickets) ?? new JsReturnObject();
            result.AddedRows.Add(new[] { agentId.ToString(CultureInfo.InvariantCulture), agent.Client == null ? "" : agent.Client.Name });
            return result;
        }

        /// <summary>
        /// checkticketagent: the name, domain and user name of the agent the ticket has when it is another than the
        /// current user (none: no rows), before he takes it.
        /// </summary>
        public static JsReturnObject CheckAgent(int ticketId)
        {
            var result = new JsReturnObject();
            DataTable agent = DB.ExecuteDataset(@"SELECT htblusers.name, htblusers.userdomain, htblusers.username FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid
                INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblticket.ticketid = @ticketid AND htblticket.agentid <> @me",
                DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@me", User.Current().AgentId));
            foreach (DataRow row in agent.Rows)
            {
                result.AddedRows.Add(new[] { Convert.ToString(row["name"]), Convert.ToString(row["userdomain"]), Convert.ToString(row["username"]) });
            }
            return result;
        }

        /// <summary>assignone / assignself: the current agent takes the ticket. The answer is empty, or else the error.</summary>
        public static string AssignSelf(int ticketId)
        {
            List<int> tickets = Editable(new[] { ticketId.ToString(CultureInfo.InvariantCulture) });
            JsReturnObject result = Assign(tickets, User.Current().AgentId, 0, 0);
            return tickets.Count == 0 ? Tr.Do("You may not edit this ticket") : result.Error ? result.Emsg : "";
        }

        /// <summary>
        /// addasset (agentid: a JSON array of asset ids) and addassettoticket: the assets concern the tickets. AddedRows
        /// are the id, name and type icon of each asset a ticket did not have yet; Emsg "alreadyadded" when there
        /// were none.
        /// </summary>
        public static JsReturnObject AddAssets(List<int> tickets, IEnumerable<int> assets)
        {
            var result = None(tickets) ?? new JsReturnObject();
            foreach (int assetId in assets.Distinct())
            {
                DataTable asset = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 FROM tblAssets
                    LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
                if (asset.Rows.Count == 0)
                {
                    continue;
                }
                bool added = false;
                foreach (int ticketId in tickets)
                {
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblticketasset WHERE ticketid = @ticketid AND assetid = @assetid",
                        DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@assetid", assetId)), CultureInfo.InvariantCulture) == 0)
                    {
                        DB.ExecuteNonQuery("INSERT INTO htblticketasset (assetid, ticketid) VALUES (@assetid, @ticketid)", DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@ticketid", ticketId));
                        TicketController.AddHistory(ticketId, HistoryType.AssetAdded, "AssetID", assetId);
                        added = true;
                    }
                }
                if (added)
                {
                    result.AddedRows.Add(new[] { assetId.ToString(CultureInfo.InvariantCulture), Convert.ToString(asset.Rows[0]["AssetName"]), Convert.ToString(asset.Rows[0]["AssetTypeIcon10"]) });
                }
            }
            if (!result.Error && result.AddedRows.Count == 0)
            {
                result.Emsg = "alreadyadded";
            }
            return result;
        }

        /// <summary>
        /// getassets (the add asset dialog's list): the page-th length assets whose name, domain or IP address holds
        /// the search, by name: AssetID, Domain, IPAddress, type, AssetName, AssetTypeIcon10; Emsg is their number.
        /// </summary>
        public static JsReturnObject GetAssets(string search, int page, int length)
        {
            var result = new JsReturnObject();
            const string From = @" FROM tblAssets LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                WHERE tblAssets.AssetName LIKE @search OR tblAssets.Domain LIKE @search OR tblAssets.IPAddress LIKE @search";
            string like = "%" + (search ?? "") + "%";
            result.Emsg = Convert.ToString(DB.ExecuteScalar("SELECT COUNT(*)" + From, DB.NewDBParameter("@search", like)), CultureInfo.InvariantCulture);
            DataTable assets = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.IPAddress, tsysAssetTypes.AssetTypename, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10" + From
                + " ORDER BY tblAssets.AssetName OFFSET @skip ROWS FETCH NEXT @length ROWS ONLY",
                DB.NewDBParameter("@search", like), DB.NewDBParameter("@skip", (Math.Max(page, 1) - 1) * length), DB.NewDBParameter("@length", length));
            foreach (DataRow asset in assets.Rows)
            {
                result.AddedRows.Add(asset.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray());
            }
            return result;
        }
    }
}
