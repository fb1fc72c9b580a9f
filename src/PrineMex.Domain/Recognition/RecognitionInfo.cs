using System.Collections.Generic;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// The fingerprints of one MAC address sent for device recognition, with the device state.
    /// </summary>
    public class RecognitionInfo
    {
        public List<DeviceFingerPrint> DeviceFingerPrints { get; set; }

        public string State { get; set; }
    }
}
