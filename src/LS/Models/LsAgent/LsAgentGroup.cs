using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models.LsAgent
{
    /// <summary>
    /// A group of LsAgent installations (dbo.EchoGroups): its scan schedule and the scanning
    /// servers its agents send to, in the order they try them (Urls).
    /// </summary>
    public class LsAgentGroup
    {
        public LsAgentGroup()
        {
            Urls = new List<ScanServer>();
        }

        public Guid LsAgentGroupID { get; set; }
        public string Name { get; set; }
        public bool Default { get; set; }
        public int? ScheduleID { get; set; }
        public LsAgentGroupState Status { get; set; }
        public int NumberOfAssets { get; set; }
        public List<ScanServer> Urls { get; set; }
    }
}
