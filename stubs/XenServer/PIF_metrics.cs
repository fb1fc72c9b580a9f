// Stands in for XenAPI.PIF_metrics of the XenServer SDK for .NET (not served): the fields of the API's
// "PIF_metrics" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class PIF_metrics : XenObject<PIF_metrics>
    {
        internal override string ApiClass => "PIF_metrics";

        public string device_name;
        public string vendor_name;
        public long speed;
        public DateTime last_updated;
        public bool carrier;
        public bool duplex;
        public string device_id;
        public string pci_bus_path;
        public string vendor_id;
    }
}
