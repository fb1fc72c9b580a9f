using System;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Answer of the relay service to a relay validation request.
    /// </summary>
    public class VerifyRelayDto
    {
        public RelayAccessibilty RelayAccessibility { get; set; }

        public string Message { get; set; }

        public Guid? AgentKey { get; set; }
    }
}
