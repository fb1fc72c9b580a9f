using PrineMex.Domain.AirWatch.Dto;
using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// Entity mapped by AirWatchUserMap.
    /// </summary>
    public class AirWatchUser
    {
        public int Id { get; set; }

        public int AirWatchOrganizationGroupId { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool? Status { get; set; }

        public string Email { get; set; }

        public string SecurityType { get; set; }

        public string ContactNumber { get; set; }

        public string MobileNumber { get; set; }

        public string EmailUserName { get; set; }

        public string Group { get; set; }

        public string CustomAttribute1 { get; set; }

        public string CustomAttribute2 { get; set; }

        public string CustomAttribute3 { get; set; }

        public string CustomAttribute4 { get; set; }

        public string CustomAttribute5 { get; set; }

        public string ExternalId { get; set; }

        public int? StagingMode { get; set; }

        public bool? DeviceStagingEnabled { get; set; }

        public string Uuid { get; set; }

        public int? MessageType { get; set; }

        public int? EnrolledDevicesCount { get; set; }

        public DateTime LastChanged { get; set; }

        public int OrganizationGroupId { get; set; }

        public int UserId { get; set; }

        public virtual ICollection<AirWatchDevice> AirWatchDevices { get; set; } = new List<AirWatchDevice>();

        public AirWatchUser()
        {
        }

        /// <summary>
        /// The user as the AirWatch REST API described it.
        /// </summary>
        public AirWatchUser(AirWatchUserDto user)
        {
            UserId = user.Id.Value;
            UserName = user.UserName;
            FirstName = user.FirstName;
            LastName = user.LastName;
            Status = user.Status;
            Email = user.Email;
            SecurityType = user.SecurityType;
            ContactNumber = user.ContactNumber;
            MobileNumber = user.MobileNumber;
            EmailUserName = user.EmailUserName;
            Group = user.Group;
            CustomAttribute1 = user.CustomAttribute1;
            CustomAttribute2 = user.CustomAttribute2;
            CustomAttribute3 = user.CustomAttribute3;
            CustomAttribute4 = user.CustomAttribute4;
            CustomAttribute5 = user.CustomAttribute5;
            ExternalId = user.ExternalId;
            StagingMode = user.StagingMode;
            DeviceStagingEnabled = user.DeviceStagingEnabled;
            Uuid = user.Uuid;
            MessageType = user.MessageType;
            EnrolledDevicesCount = user.EnrolledDevicesCount;
            OrganizationGroupId = int.TryParse(user.LocationGroupId, out var groupId) ? groupId : 0;
        }

        public void SetAirWatchDevices(List<AirWatchDevice> devices)
        {
            AirWatchDevices = devices ?? new List<AirWatchDevice>();
        }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }
    }
}
