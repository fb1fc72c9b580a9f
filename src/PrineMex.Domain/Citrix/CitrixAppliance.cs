using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixApplianceMap.
    /// </summary>
    public class CitrixAppliance
    {
        public int ApplianceId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public virtual ICollection<CitrixGuest> Guests { get; set; } = new List<CitrixGuest>();
    }
}
