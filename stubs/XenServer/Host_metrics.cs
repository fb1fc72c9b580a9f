// Stands in for XenAPI.Host_metrics of the XenServer SDK for .NET (not served): the fields of the API's
// "host_metrics" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Host_metrics : XenObject<Host_metrics>
    {
        internal override string ApiClass => "host_metrics";

        public DateTime last_updated;
        public bool live;
        public long memory_free;
        public long memory_total;
    }
}
