/*
 * Queue entry that pairs an asset id with a timestamp, plus an optional scan mode and server name.
 * `OnPremId` is the asset id widened to `long?`.
 */
using System;
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SystemWarrantyQueueDto : ICloudDto
    {
        private int assetid;
        /// <summary>
        /// Not nullable, so an entry created without a timestamp reads as `DateTime.MinValue`.
        /// </summary>
        private DateTime timestamp;

        public int AssetId
        {
            get { return assetid; }
            set { assetid = value; }
        }

        /// <summary>
        /// Time stamp.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        /// <summary>
        /// Widens `AssetId`, so it is never null. It reads 0 when no asset id is set.
        /// </summary>
        public long? OnPremId => AssetId;

        public string CloudId { get; set; }

        /// <summary>
        /// Nullable, so a missing scan mode is null rather than the enum's default value.
        /// </summary>
        public ScanMode? ScanMode { get; set; }

        public string ServerName { get; set; }
    }
}
