using System;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling
{
    /// <summary>
    /// The result of one payload item: which cloud and local object, what was done and whether it
    /// worked, with a message.
    /// </summary>
    public class LecMessageResult
    {
        public string EntityName { get; set; }

        public string CloudId { get; set; }

        public string OnPremId { get; set; }

        public OnPremToLecMessageAction Action { get; set; }

        public bool Success { get; set; }

        public string ResultMessage { get; set; }

        public static LecMessageResult CreateSuccessAcknowledgement(OnPremToLecMessageAction action, string cloudId, string onPremId, string entity, string resultMessage = null)
        {
            return new LecMessageResult { Action = action, CloudId = cloudId, OnPremId = onPremId, EntityName = entity, ResultMessage = resultMessage, Success = true };
        }

        public static LecMessageResult CreateFailAcknowledgement(OnPremToLecMessageAction action, string cloudId, string onPremId, string entity, string resultMessage = null)
        {
            return new LecMessageResult { Action = action, CloudId = cloudId, OnPremId = onPremId, EntityName = entity, ResultMessage = resultMessage, Success = false };
        }

        /// <summary>
        /// A failure that belongs to no particular object.
        /// </summary>
        public static LecMessageResult CreateFailAcknowledgement(OnPremToLecMessageAction action, string resultMessage)
        {
            return new LecMessageResult { Action = action, ResultMessage = resultMessage, Success = false };
        }

        /// <summary>
        /// A message that no handler could take, keyed by what it named and by its message id.
        /// </summary>
        public static LecMessageResult CreateUnknownAcknowledgement(string entityName, Guid messageId)
        {
            return new LecMessageResult
            {
                Action = OnPremToLecMessageAction.NotSpecified,
                EntityName = entityName,
                CloudId = messageId.ToString(),
                ResultMessage = "Unknown message: " + entityName,
                Success = false
            };
        }
    }
}
