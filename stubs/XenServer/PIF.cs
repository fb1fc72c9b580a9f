// Stands in for XenAPI.PIF of the XenServer SDK for .NET (not served): the fields of the API's
// "PIF" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class PIF : XenObject<PIF>
    {
        internal override string ApiClass => "PIF";

        public string uuid;
        public string MAC;
        public XenRef<PIF_metrics> metrics;
        public long MTU;
        public string DNS;
        public string IP;
        public string netmask;
        public string gateway;
        public bool currently_attached;
        public bool disallow_unplug;
        public XenRef<Host> host;
        public string[] IPv6;
        public string device;
        public ip_configuration_mode ip_configuration_mode;
        public ipv6_configuration_mode ipv6_configuration_mode;
        public string ipv6_gateway;
        public bool managed;
        public bool management;
        public bool physical;
        public primary_address_type primary_address_type;
    }
}
