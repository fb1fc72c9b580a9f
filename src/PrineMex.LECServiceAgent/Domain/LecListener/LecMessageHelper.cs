using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    /// <summary>
    /// Serializes acknowledgements for the journal.
    /// </summary>
    public static class LecMessageHelper
    {
        /// <summary>
        /// One JSON text when the acknowledgement fits in a packet; otherwise its results are
        /// spread over several acknowledgements with the same trace id and action, each of them
        /// fitting (a single result larger than a packet still gets one of its own).
        /// </summary>
        public static List<string> SerializeToBatch(LecAcknowledgement acknowledgement)
        {
            string whole = JsonConvert.SerializeObject(acknowledgement);
            int maxBytes = LecSettings.LecPacketSizeInBytes;
            if (maxBytes <= 0 || Encoding.UTF8.GetByteCount(whole) <= maxBytes || acknowledgement.Messages.Count <= 1)
            {
                return new List<string> { whole };
            }

            var batches = new List<string>();
            var current = new LecAcknowledgement(acknowledgement.TraceId, acknowledgement.Action);
            foreach (LecMessageResult message in acknowledgement.Messages)
            {
                current.Messages.Add(message);
                if (current.Messages.Count > 1 && Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(current)) > maxBytes)
                {
                    current.Messages.RemoveAt(current.Messages.Count - 1);
                    batches.Add(JsonConvert.SerializeObject(current));
                    current = new LecAcknowledgement(acknowledgement.TraceId, acknowledgement.Action, message);
                }
            }

            batches.Add(JsonConvert.SerializeObject(current));
            return batches;
        }
    }
}
