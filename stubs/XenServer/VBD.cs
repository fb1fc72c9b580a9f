// Stands in for XenAPI.VBD of the XenServer SDK for .NET (not served): the fields of the API's
// "VBD" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class VBD : XenObject<VBD>
    {
        internal override string ApiClass => "VBD";

        public string uuid;
        public bool bootable;
        public bool currently_attached;
        public string device;
        public bool empty;
        public vbd_mode mode;
        public Dictionary<string, string> qos_algorithm_params;
        public string qos_algorithm_type;
        public string[] qos_supported_algorithms;
        public Dictionary<string, string> runtime_properties;
        public long status_code;
        public string status_detail;
        public bool storage_lock;
        public vbd_type type;
        public bool unpluggable;
        public string userdevice;
    }
}
