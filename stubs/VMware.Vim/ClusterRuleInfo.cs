// Stands in for VMware.Vim.ClusterRuleInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ClusterRuleInfo
    {
        public int? Key { get; set; }
        public ManagedEntityStatus? Status { get; set; }
        public bool? Enabled { get; set; }
        public string Name { get; set; }
        public bool? Mandatory { get; set; }
        public bool? UserCreated { get; set; }
        public bool? InCompliance { get; set; }
        public string RuleUuid { get; set; }
    }
}
