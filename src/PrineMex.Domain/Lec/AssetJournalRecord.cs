using System;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Entity mapped by AssetJournalRecordMap.
    /// </summary>
    public class AssetJournalRecord
    {
        public long Id { get; set; }

        public DateTime CreatedOn { get; set; }

        public int Action { get; set; }

        public string EntityId { get; set; }

        public string EntityTable { get; set; }

        public string PartitionKey { get; set; }

        public string ChangedBy { get; set; }

        public string Object { get; set; }

        public bool? HasBeenSent { get; set; }
    }
}
