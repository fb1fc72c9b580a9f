// Stands in for XenAPI.PCI of the XenServer SDK for .NET (not served): the fields of the API's
// "PCI" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class PCI : XenObject<PCI>
    {
        internal override string ApiClass => "PCI";

        public string class_name;
        public string device_name;
        public string subsystem_device_name;
        public string subsystem_vendor_name;
        public string vendor_name;
    }
}
