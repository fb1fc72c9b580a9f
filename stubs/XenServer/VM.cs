// Stands in for XenAPI.VM of the XenServer SDK for .NET (not served): the fields of the API's
// "VM" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class VM : XenObject<VM>
    {
        internal override string ApiClass => "VM";

        public string uuid;
        public bool is_a_template;
        public string name_label;
        public string name_description;
        public XenRef<VM_guest_metrics> guest_metrics;
        public XenRef<VM_metrics> metrics;
        public long memory_static_max;
        public long VCPUs_max;
        public vm_power_state power_state;
        public string HVM_boot_policy;
        public double HVM_shadow_multiplier;
        public string PCI_bus;
        public string PV_args;
        public string PV_bootloader;
        public string PV_bootloader_args;
        public string PV_kernel;
        public string PV_legacy_args;
        public string PV_ramdisk;
        public on_crash_behaviour actions_after_crash;
        public on_normal_exit actions_after_reboot;
        public on_normal_exit actions_after_shutdown;
        public bool ha_always_run;
        public string ha_restart_priority;
        public long hardware_platform_version;
        public string last_booted_record;
        public long memory_dynamic_max;
        public long memory_dynamic_min;
        public long memory_overhead;
        public long memory_static_min;
        public long memory_target;
        public long order;
        public long shutdown_delay;
        public long start_delay;
        public string[] tags;
        public long user_version;
        public long version;
        public List<XenRef<VIF>> VIFs;
        public List<XenRef<VBD>> VBDs;
        public Dictionary<string, string> bios_strings;
        public Dictionary<string, string> HVM_boot_params;
        public Dictionary<string, string> last_boot_CPU_flags;
        public Dictionary<string, string> other_config;
        public Dictionary<string, string> platform;
        public Dictionary<string, string> xenstore_data;
        public XenRef<Host> resident_on;
        public XenRef<Host> affinity;
    }
}
