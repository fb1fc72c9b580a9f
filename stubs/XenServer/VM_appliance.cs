// Stands in for XenAPI.VM_appliance of the XenServer SDK for .NET (not served): the fields of the API's
// "VM_appliance" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class VM_appliance : XenObject<VM_appliance>
    {
        internal override string ApiClass => "VM_appliance";

        public string name_label;
        public string name_description;
        public List<XenRef<VM>> VMs;
    }
}
