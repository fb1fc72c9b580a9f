using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The automatic closing rules (htblautomaticclose) with their ticket types
    /// (htblautomaticclosetickettypes) and states (htblautomaticcloseticketstates), cached by id.
    /// </summary>
    public static class AutomaticClosingRuleController
    {
        internal static object Load()
        {
            Dictionary<int, AutomaticClosingRule> rules = ModelLoader.Load<AutomaticClosingRule>(DB.ExecuteDataset("SELECT * FROM htblautomaticclose ORDER BY name")).ToDictionary(r => r.AutoCloseID);
            foreach (DataRow row in DB.ExecuteDataset("SELECT autocloseid, tickettypeid FROM htblautomaticclosetickettypes").Rows)
            {
                AutomaticClosingRule rule;
                if (rules.TryGetValue(Convert.ToInt32(row["autocloseid"]), out rule))
                {
                    rule.TicketTypes.Add(Convert.ToInt32(row["tickettypeid"]));
                }
            }
            foreach (DataRow row in DB.ExecuteDataset("SELECT autocloseid, ticketstateid FROM htblautomaticcloseticketstates").Rows)
            {
                AutomaticClosingRule rule;
                if (rules.TryGetValue(Convert.ToInt32(row["autocloseid"]), out rule))
                {
                    rule.TicketStates.Add(Convert.ToInt32(row["ticketstateid"]));
                }
            }
            return rules;
        }

        public static Dictionary<int, AutomaticClosingRule> GetClonedCachedAutomaticClosingRules()
        {
            return HelpdeskCache.Clone<AutomaticClosingRule>(CacheItem.AutomaticClosingRules, r => r.Clone());
        }
    }
}
