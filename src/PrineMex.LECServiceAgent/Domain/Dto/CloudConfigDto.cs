/*
 * Carries installation settings: server name, tracking Guid, installation name and description,
 * and a RemoveData flag, plus the ICloudDto identifiers.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class CloudConfigDto : ICloudDto
    {
        private string serverName;
        /// <summary>
        /// Guid is a value type, so TrackId can never be null.
        /// </summary>
        private Guid trackId;
        /// <summary>
        /// Static and fixed at 0; the int? widens to long?, so OnPremId returns 0 for every
        /// instance.
        /// </summary>
        private static readonly int? onPremId = 0;
        private string cloudId;
        private string installationName;
        private string installationDescription;
        private bool removeData;

        public CloudConfigDto() { }

        public string ServerName { get => serverName; set => serverName = value; }
        public Guid TrackId { get => trackId; set => trackId = value; }

        public long? OnPremId => onPremId;
        public string CloudId { get => cloudId; set => cloudId = value; }
        public string InstallationName { get => installationName; set => installationName = value; }
        public string InstallationDescription { get => installationDescription; set => installationDescription = value; }
        public bool RemoveData { get => removeData; set => removeData = value; }
    }
}
