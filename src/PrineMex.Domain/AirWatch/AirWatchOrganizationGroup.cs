using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// Entity mapped by AirWatchOrganizationGroupMap.
    /// </summary>
    public class AirWatchOrganizationGroup
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int OrganizationGroupId { get; set; }

        public string LocationGroupType { get; set; }

        public string Country { get; set; }

        public string Locale { get; set; }

        public string CreatedOn { get; set; }

        public int Users { get; set; }

        public int Admins { get; set; }

        public int Devices { get; set; }

        public int LgLevel { get; set; }

        public string Uuid { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual ICollection<AirWatchDevice> AirWatchDevices { get; set; } = new List<AirWatchDevice>();

        public virtual ICollection<AirWatchUser> AirWatchUsers { get; set; } = new List<AirWatchUser>();
    }
}
