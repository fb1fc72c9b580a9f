// Stands in for XenAPI.Host_cpu of the XenServer SDK for .NET (not served): the fields of the API's
// "host_cpu" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Host_cpu : XenObject<Host_cpu>
    {
        internal override string ApiClass => "host_cpu";

        public long family;
        public string features;
        public string flags;
        public long model;
        public string modelname;
        public long number;
        public long speed;
        public string stepping;
        public string vendor;
    }
}
