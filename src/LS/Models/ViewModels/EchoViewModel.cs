using System.Collections.Generic;
using System.Data;
using LS.Models.LsAgent;

namespace LS.Models.ViewModels
{
    /// <summary>
    /// What the LsAgent pages show: the groups and their assets, the relay and the scanning
    /// servers; Page, Sort and Order page and sort the asset list.
    /// </summary>
    public class EchoViewModel
    {
        public EchoViewModel()
        {
            Urls = new List<ScanServer>();
            Groups = new List<LsAgentGroup>();
            GroupAssets = new List<int>();
            Order = "ASC";
            Sort = 2;
        }

        public LsAgentRelayConfig RelayConfig { get; set; }
        public DataRow Config { get; set; }
        public DataTable Scanservers { get; set; }
        public LsAgentGroupTable EchoAssetGroups { get; set; }
        public DataTable Schedules { get; set; }
        public DataTable Assets { get; set; }
        public int TotalAssets { get; set; }
        public int Page { get; set; }
        public int Sort { get; set; }
        public string Order { get; set; }
        public LsAgentGroup Group { get; set; }
        public List<LsAgentGroup> Groups { get; set; }

        /// <summary>
        /// The asset ids of Group.
        /// </summary>
        public List<int> GroupAssets { get; set; }

        /// <summary>
        /// The scanning servers that are not yet a URL of Group.
        /// </summary>
        public List<ScanServer> Urls { get; set; }
    }
}
