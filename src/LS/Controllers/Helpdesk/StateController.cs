using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The ticket states (htblticketstates), cached by id.
    /// </summary>
    public static class StateController
    {
        private static readonly CacheItem[] Items = { CacheItem.TicketState, CacheItem.HelpdeskState, CacheItem.Ticketstates };

        internal static object Load()
        {
            return ModelLoader.Load<State>(DB.ExecuteDataset("SELECT * FROM htblticketstates ORDER BY statename"), "Name=statename").ToDictionary(s => s.TicketStateID);
        }

        public static Dictionary<int, State> GetClonedCachedStates()
        {
            return HelpdeskCache.Clone<State>(CacheItem.TicketState, s => s.Clone());
        }

        public static Dictionary<int, State> GetTicketStates()
        {
            return GetClonedCachedStates();
        }

        public static State GetCachedState(int stateId)
        {
            return HelpdeskCache.GetOne<State>(CacheItem.TicketState, stateId, s => s.Clone());
        }

        public static State GetTicketStateFromId(int stateId)
        {
            return GetCachedState(stateId);
        }

        /// <summary>
        /// Adds an active state and gives its id.
        /// </summary>
        public static int AddTicketState(State state)
        {
            state.Active = 1;
            int id = HelpdeskCache.Insert("INSERT INTO htblticketstates (statename, " + Columns + ") VALUES (@statename, " + Values + ")", Parameters(state));
            HelpdeskCache.Reset(Items);
            return id;
        }

        public static void UpdateTicketState(int stateId, State state)
        {
            var parameters = new List<IDbDataParameter>(Parameters(state)) { DB.NewDBParameter("@ticketstateid", stateId) };
            DB.ExecuteNonQuery("UPDATE htblticketstates SET statename = @statename, " + string.Join(", ", Columns.Split(',').Select(c => c.Trim() + " = @" + c.Trim().Trim('[', ']'))) + " WHERE ticketstateid = @ticketstateid", parameters.ToArray());
            HelpdeskCache.Reset(Items);
        }

        private const string Columns = "color, description, active, statuscode, allowcustomeraccess, duedatetype, itilclocktype, htmltype, locked, csstype, defaultagentteamid, defaultuserteamid, [order]";
        private const string Values = "@color, @description, @active, @statuscode, @allowcustomeraccess, @duedatetype, @itilclocktype, @htmltype, @locked, @csstype, @defaultagentteamid, @defaultuserteamid, @order";

        private static IDbDataParameter[] Parameters(State state)
        {
            return new IDbDataParameter[]
            {
                DB.NewDBParameter("@statename", state.Name), DB.NewDBParameter("@color", state.Color), DB.NewDBParameter("@description", state.Description),
                DB.NewDBParameter("@active", state.Active), DB.NewDBParameter("@statuscode", state.StatusCode), DB.NewDBParameter("@allowcustomeraccess", state.AllowCustomerAccess),
                DB.NewDBParameter("@duedatetype", state.DueDateType), DB.NewDBParameter("@itilclocktype", state.ITILClockType), DB.NewDBParameter("@htmltype", state.HTMLType),
                DB.NewDBParameter("@locked", state.Locked), DB.NewDBParameter("@csstype", state.CSSType), DB.NewDBParameter("@defaultagentteamid", state.DefaultAgentTeamId),
                DB.NewDBParameter("@defaultuserteamid", state.DefaultUserTeamId), DB.NewDBParameter("@order", state.Order)
            };
        }
    }
}
