// Stands in for XenAPI.SR of the XenServer SDK for .NET (not served): the fields of the API's
// "SR" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class SR : XenObject<SR>
    {
        internal override string ApiClass => "SR";

        public string name_label;
        public string name_description;
        public long physical_size;
        public long physical_utilisation;
        public string type;
        public string content_type;
        public bool local_cache_enabled;
        public bool shared;
        public string[] tags;
        public long virtual_allocation;
        public List<XenRef<PBD>> PBDs;
        public List<XenRef<VDI>> VDIs;
    }
}
