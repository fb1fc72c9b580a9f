// Stands in for XenAPI.Pool_patch of the XenServer SDK for .NET (not served): the fields of the API's
// "pool_patch" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Pool_patch : XenObject<Pool_patch>
    {
        internal override string ApiClass => "pool_patch";

        public string name_label;
        public string name_description;
        public List<XenRef<Host_patch>> host_patches;
        public long size;
        public string version;
    }
}
