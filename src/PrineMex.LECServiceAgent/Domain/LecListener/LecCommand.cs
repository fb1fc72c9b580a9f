using System;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    /// <summary>
    /// One command of the cloud platform as read from the queue: the envelope ids, what to do
    /// (Action) with which handler (EntityType) and the payload, one object or an array of them.
    /// </summary>
    public class LecCommand
    {
        private const string HandlerSuffix = "MessageHandler";

        public Guid TenantId { get; set; }

        public Guid MessageId { get; set; }

        public string TraceId { get; set; }

        public string MessageType { get; set; }

        public string MessageFullName { get; set; }

        public string EntityType { get; set; }

        public string Action { get; set; }

        public JToken Payload { get; set; }

        /// <summary>
        /// The entity type names a handler: [TYPE]MessageHandler.
        /// </summary>
        public bool IsCorrectMessageFormat =>
            !string.IsNullOrWhiteSpace(EntityType)
            && EntityType.Length > HandlerSuffix.Length
            && EntityType.EndsWith(HandlerSuffix, StringComparison.Ordinal);

        /// <summary>
        /// A copy of the envelope; its payload can be replaced without touching this command.
        /// </summary>
        public LecCommand Clone()
        {
            return (LecCommand)MemberwiseClone();
        }
    }
}
