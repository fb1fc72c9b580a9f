// Stands in for VMware.Vim.StorageDrsIoLoadBalanceConfig of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class StorageDrsIoLoadBalanceConfig
    {
        public int? IoLatencyThreshold { get; set; }
        public int? IoLoadImbalanceThreshold { get; set; }
    }
}
