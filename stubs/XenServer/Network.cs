// Stands in for XenAPI.Network of the XenServer SDK for .NET (not served): the fields of the API's
// "network" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Network : XenObject<Network>
    {
        internal override string ApiClass => "network";

        public string name_label;
        public string name_description;
        public string bridge;
        public long MTU;
        public string[] tags;
        public List<XenRef<PIF>> PIFs;
        public List<XenRef<VIF>> VIFs;
    }
}
