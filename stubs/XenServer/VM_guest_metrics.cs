// Stands in for XenAPI.VM_guest_metrics of the XenServer SDK for .NET (not served): the fields of the API's
// "VM_guest_metrics" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class VM_guest_metrics : XenObject<VM_guest_metrics>
    {
        internal override string ApiClass => "VM_guest_metrics";

        public bool live;
        public DateTime last_updated;
    }
}
