/*
 * Plain data holder for a task with a start and end date, title, description, type and rule ids,
 * and per-agent and per-team flag dictionaries keyed by int id.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.BL.Mailing
{
    public class Task
    {
        public Task()
        {
        }

        public Dictionary<int, bool> AgentDic { get; set; }
        public Dictionary<int, bool> TeamDic { get; set; }
        public DateTime Date { get; set; }
        public DateTime EndDate { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int TypeId { get; set; }
        public int RuleId { get; set; }
        public bool AllDay { get; set; }
        public bool ShowToTeam { get; set; }
    }
}
