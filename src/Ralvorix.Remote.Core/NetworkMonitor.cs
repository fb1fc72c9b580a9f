/*
 * Plain data holders for display-device information; neither type contains any logic.
 */
using System;

namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// DesktopMonitor has no constructor, so its strings stay null until they are assigned.
    /// </summary>
    public class DesktopMonitor
    {
        public string PNPDEviceID { get; set; }
        public string MonitorManufacturer { get; set; }
        public string Model { get; set; }
    }
    public class Monitor
    {
        /// <summary>
        /// Unset text fields read as "Undefined", except PNPDEviceID and KeyManufacturer, which
        /// start empty. ManufactureDate starts at DateTime.MinValue, so callers have fixed values
        /// to test for an unknown field.
        /// </summary>
        public Monitor()
        {
            //Set default values
            this.Model = "Undefined";
            this.SerialNumber = "Undefined";
            this.SerialHex = "Undefined";
            this.VesaManufacturer = "Undefined";
            this.ManufactureDate = DateTime.MinValue;
            this.DeviceId = "Undefined";
            this.PNPDEviceID = "";
            this.KeyManufacturer = "";
        }

        public string Model { get; set; }
        public string PNPDEviceID { get; set; }
        public string SerialNumber { get; set; }
        public string SerialHex { get; set; }
        public string VesaManufacturer { get; set; }
        public string KeyManufacturer { get; set; }
        public DateTime ManufactureDate { get; set; }
        public string DeviceId { get; set; }
    }
}
