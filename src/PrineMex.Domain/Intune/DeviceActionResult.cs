using System;

namespace PrineMex.Domain.Intune
{
    /// <summary>
    /// Entity mapped by IntuneDeviceActionResultMap.
    /// </summary>
    public class DeviceActionResult
    {
        public int Id { get; set; }

        public int IntuneDeviceId { get; set; }

        public string ActionName { get; set; }

        public string ActionState { get; set; }

        public DateTime? StartDateTime { get; set; }

        public DateTime? LastUpdatedDateTime { get; set; }
    }
}
