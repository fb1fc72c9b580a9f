using System;

namespace LS.Models.Intune
{
    /// <summary>
    /// A remote action run on an Intune device and its state (table IntuneDeviceActionResults).
    /// </summary>
    public class IntuneDeviceActionResult
    {
        public int Id { get; set; }
        public int IntuneDeviceId { get; set; }
        public string ActionName { get; set; }
        public string ActionState { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? LastUpdatedDateTime { get; set; }
    }
}
