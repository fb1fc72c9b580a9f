using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetServiceMap.
    /// </summary>
    public class AssetService
    {
        public int ServiceId { get; set; }

        public int? AssetId { get; set; }

        public int? ServiceUniqueId { get; set; }

        public byte AcceptPause { get; set; }

        public byte AcceptStop { get; set; }

        public byte DesktopInteract { get; set; }

        public byte? Started { get; set; }

        public int StartId { get; set; }

        public int StateId { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual AssetServiceUni AssetServiceUni { get; set; }
    }
}
