using System;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Answer of the relay service to a request to take over the access of another relay.
    /// </summary>
    public class OverrideRelayAccessDto
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public Guid OverriddenRelayKey { get; set; }

        public Guid AgentKey { get; set; }
    }
}
