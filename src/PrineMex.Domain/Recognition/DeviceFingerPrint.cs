using System;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Entity mapped by DeviceFingerPrintMap.
    /// </summary>
    public class DeviceFingerPrint
    {
        public int Id { get; set; }

        public string MacAddress { get; set; }

        public int Protocol { get; set; }

        public int MessageType { get; set; }

        public string DataInternal { get; set; }

        public bool IsDirty { get; set; }

        public DateTime LastChanged { get; set; }

        public string Data { get; set; }
    }
}
