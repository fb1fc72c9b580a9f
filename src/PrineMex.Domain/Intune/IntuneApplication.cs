using System.Collections.Generic;

namespace PrineMex.Domain.Intune
{
    /// <summary>
    /// Entity mapped by IntuneApplicationMap.
    /// </summary>
    public class IntuneApplication
    {
        public int Id { get; set; }

        public string IntuneId { get; set; }

        public int IntuneContainerId { get; set; }

        public string DisplayName { get; set; }

        public string Version { get; set; }

        public long? SizeInByte { get; set; }

        public int? DeviceCount { get; set; }

        public virtual ICollection<IntuneDevice> ManagedDevices { get; set; } = new List<IntuneDevice>();
    }
}
