// Stands in for XenAPI.VM_metrics of the XenServer SDK for .NET (not served): the fields of the API's
// "VM_metrics" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class VM_metrics : XenObject<VM_metrics>
    {
        internal override string ApiClass => "VM_metrics";

        public long memory_actual;
        public long VCPUs_number;
        public DateTime install_time;
        public DateTime start_time;
    }
}
