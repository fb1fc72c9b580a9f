using System;
using PrineMex.Domain;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Entity mapped by EchoRelayConfigMap.
    /// </summary>
    public class EchoRelayConfig
    {
        public Guid Id { get; set; }

        public bool Enabled { get; set; }

        public int RetrySendAttempts { get; set; }

        public int RetrySendTime { get; set; }

        public DateTime Created { get; set; }

        public DateTime LastChanged { get; set; }

        public DateTime? LastDataSync { get; set; }

        public DateTime? LastConfigSync { get; set; }

        public bool RequestValidation { get; set; }

        public bool RequestOverride { get; set; }

        public bool OverrideAvailable { get; set; }

        public bool RequestDisable { get; set; }

        public string RelayErrorMessage { get; set; }

        /// <summary>
        /// The relay's key at the relay service (the RelayKey column).
        /// </summary>
        public Guid? RelayKey { get; set; }

        /// <summary>
        /// The agent key the relay service handed out when it verified the relay (the AgentKey column).
        /// </summary>
        public Guid? AgentKey { get; set; }

        public virtual AsServer ScanServer { get; set; }
    }
}
