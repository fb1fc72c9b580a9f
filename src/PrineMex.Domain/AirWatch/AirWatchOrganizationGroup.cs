using PrineMex.Domain.AirWatch.Dto;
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

        public AirWatchOrganizationGroup()
        {
        }

        /// <summary>
        /// The organization group as the AirWatch REST API described it; counts it gives as text
        /// that is no number count as 0.
        /// </summary>
        public AirWatchOrganizationGroup(AirWatchOrganizationGroupDto group)
        {
            OrganizationGroupId = group.Id.Value;
            Name = group.Name;
            LocationGroupType = group.LocationGroupType;
            Country = group.Country;
            Locale = group.Locale;
            CreatedOn = group.CreatedOn;
            LgLevel = group.LgLevel;
            Users = int.TryParse(group.Users, out var users) ? users : 0;
            Admins = int.TryParse(group.Admins, out var admins) ? admins : 0;
            Devices = int.TryParse(group.Devices, out var devices) ? devices : 0;
            Uuid = group.Uuid;
        }

        public void SetAirWatchDevices(List<AirWatchDevice> devices)
        {
            AirWatchDevices = devices ?? new List<AirWatchDevice>();
        }

        public void SetAirWatchUsers(List<AirWatchUser> users)
        {
            AirWatchUsers = users ?? new List<AirWatchUser>();
        }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }
    }
}
