// Stands in for XenAPI.Host_crashdump of the XenServer SDK for .NET (not served): the fields of the API's
// "host_crashdump" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Host_crashdump : XenObject<Host_crashdump>
    {
        internal override string ApiClass => "host_crashdump";

        public long size;
        public DateTime timestamp;
    }
}
