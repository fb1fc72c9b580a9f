/*
 * Groups LecObject records under a packet type and, after sending, can flag its asset journal
 * records as sent, except for scanning queue status packets.
 */
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.Domain.Lec;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.ELinq;


namespace PrineMex.LECServiceAgent.Domain
{
    public class AwsPacket
    {
        readonly List<LecObject> _records = new List<LecObject>();
        public List<LecObject> Records => _records;

        public AwsPacketType PacketType { get; set; }
        public void MarkRecordsAsSent()
        {
            if (PacketType.Equals(AwsPacketType.ScanningQueueStatus))
                return;
            // Only AssetJournalRecord entries are flagged; other record types are left unchanged.
            Records.OfType<AssetJournalRecord>().ForEach(record => record.SentToCloud = true);
        }

    }
}
