// Stands in for XenAPI.Host of the XenServer SDK for .NET (not served): the fields of the API's
// "host" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Host : XenObject<Host>
    {
        internal override string ApiClass => "host";

        public string uuid;
        public string hostname;
        public string name_label;
        public string name_description;
        public string address;
        public string edition;
        public bool enabled;
        public string external_auth_service_name;
        public string external_auth_type;
        public long memory_overhead;
        public string power_on_mode;
        public string sched_policy;
        public string[] tags;
        public XenRef<SR> crash_dump_sr;
        public XenRef<SR> local_cache_sr;
        public XenRef<SR> suspend_image_sr;
        public host_display display;
        public XenRef<Host_metrics> metrics;
        public List<XenRef<PIF>> PIFs;
        public List<XenRef<Host_cpu>> host_CPUs;
        public List<XenRef<Host_crashdump>> crashdumps;
        public List<XenRef<PCI>> PCIs;
        public List<XenRef<Host_patch>> patches;
        public Dictionary<string, string> bios_strings;
        public string[] capabilities;
        public Dictionary<string, string> chipset_info;
        public Dictionary<string, string> cpu_info;
        public Dictionary<string, string> license_params;
        public Dictionary<string, string> license_server;
        public Dictionary<string, string> other_config;
        public Dictionary<string, string> software_version;
        public string[] supported_bootloaders;
        public long[] virtual_hardware_platform_versions;
    }
}
