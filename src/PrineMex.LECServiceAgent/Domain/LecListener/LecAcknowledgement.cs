using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    /// <summary>
    /// The results of one command, sent back to the cloud platform through the journal.
    /// </summary>
    public class LecAcknowledgement
    {
        public LecAcknowledgement(string traceId, OnPremToLecMessageAction action, LecMessageResult message = null)
        {
            TraceId = traceId;
            Action = action;
            if (message != null)
            {
                Messages.Add(message);
            }
        }

        public string TraceId { get; set; }

        public OnPremToLecMessageAction Action { get; set; }

        public List<LecMessageResult> Messages { get; set; } = new List<LecMessageResult>();
    }
}
