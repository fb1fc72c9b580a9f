// Stands in for XenAPI.Pool of the XenServer SDK for .NET (not served): the fields of the API's
// "pool" record that 099's CitrixClient reads, filled from the host's XML-RPC reply.
using System;
using System.Collections.Generic;

namespace XenAPI
{
    public class Pool : XenObject<Pool>
    {
        internal override string ApiClass => "pool";

        public string name_label;
        public string name_description;
        public bool redo_log_enabled;
        public string[] tags;
        public string vswitch_controller;
        public bool ha_enabled;
        public bool ha_allow_overcommit;
        public bool ha_overcommitted;
        public long ha_host_failures_to_tolerate;
        public long ha_plan_exists_for;
        public bool wlb_enabled;
        public string wlb_url;
        public string wlb_username;
        public bool wlb_verify_cert;
        public XenRef<SR> crash_dump_SR;
        public XenRef<SR> suspend_image_SR;
        public XenRef<Host> master;
        public Dictionary<string, string> other_config;
        public Dictionary<string, string> restrictions;
    }
}
