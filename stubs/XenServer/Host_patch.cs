// Stands in for XenAPI.Host_patch of the XenServer SDK for .NET (not served): the fields of the API's
// "host_patch" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Host_patch : XenObject<Host_patch>
    {
        internal override string ApiClass => "host_patch";

        public string name_label;
        public string name_description;
        public long size;
        public string version;
        public DateTime timestamp_applied;
        public XenRef<Pool_patch> pool_patch;
    }
}
