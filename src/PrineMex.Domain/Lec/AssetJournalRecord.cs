using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Entity mapped by AssetJournalRecordMap.
    /// </summary>
    public class AssetJournalRecord : LecObject
    {
        public long Id { get; set; }

        public DateTime CreatedOn { get; set; }

        public OnPremToLecMessageAction Action { get; set; }

        public string EntityId { get; set; }

        public string EntityTable { get; set; }

        public string PartitionKey { get; set; }

        public string ChangedBy { get; set; }

        public string Object { get; set; }

        public bool? HasBeenSent { get; set; }

        /// <summary>
        /// Set once the record's packet went to the cloud platform; kept in memory only, in
        /// HasBeenSent.
        /// </summary>
        [NotMapped]
        public bool SentToCloud
        {
            get => HasBeenSent == true;
            set => HasBeenSent = value;
        }
    }
}
