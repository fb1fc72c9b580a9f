// Stands in for XenAPI.PBD of the XenServer SDK for .NET (not served): the fields of the API's
// "PBD" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class PBD : XenObject<PBD>
    {
        internal override string ApiClass => "PBD";

        public XenRef<Host> host;
        public bool currently_attached;
        public Dictionary<string, string> device_config;
    }
}
