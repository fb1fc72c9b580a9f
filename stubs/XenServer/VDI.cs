// Stands in for XenAPI.VDI of the XenServer SDK for .NET (not served): the fields of the API's
// "VDI" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class VDI : XenObject<VDI>
    {
        internal override string ApiClass => "VDI";

        public string name_label;
        public string name_description;
        public bool allow_caching;
        public bool is_a_snapshot;
        public string location;
        public bool managed;
        public string[] tags;
        public vdi_type type;
        public long virtual_size;
        public List<XenRef<VBD>> VBDs;
    }
}
