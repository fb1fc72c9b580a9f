using System.Collections.Generic;

namespace PrineMex.Domain.Intune
{
    /// <summary>
    /// Entity mapped by IntuneContainerMap.
    /// </summary>
    public class IntuneContainer
    {
        public int Id { get; set; }

        public string IntuneAccount { get; set; }

        public string AppId { get; set; }

        public virtual ICollection<IntuneApplication> IntuneApplications { get; set; } = new List<IntuneApplication>();

        public virtual ICollection<IntuneDevice> IntuneDevices { get; set; } = new List<IntuneDevice>();
    }
}
