namespace LS.Models.LsAgent
{
    /// <summary>
    /// The cloud relay that passes LsAgent scans on to a scanning server (dbo.EchoRelayConfig).
    /// </summary>
    public class LsAgentRelayConfig
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// The scanning server the relay passes scans to: the one that syncs with the cloud.
        /// </summary>
        public string ServerName { get; set; }
        public string AgentKey { get; set; }
        public bool RequestValidation { get; set; }
        public bool RequestOverride { get; set; }
        public bool OverrideAvailable { get; set; }
        public bool RequestDisable { get; set; }
        public string RelayErrorMessage { get; set; }
    }
}
