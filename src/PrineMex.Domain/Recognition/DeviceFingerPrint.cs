using System;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Entity mapped by DeviceFingerPrintMap.
    /// </summary>
    public class DeviceFingerPrint
    {
        public DeviceFingerPrint()
        {
        }

        /// <summary>
        /// A print written now (database time).
        /// </summary>
        public DeviceFingerPrint(PrineMex.Utilities.IDateTimeService dateTimeService)
        {
            LastChanged = dateTimeService.GetDatabaseDateTime();
        }

        public int Id { get; set; }

        public string MacAddress { get; set; }

        public int Protocol { get; set; }

        public int MessageType { get; set; }

        public string DataInternal { get; set; }

        public bool IsDirty { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// The captured data; stored as DataInternal.
        /// </summary>
        public string Data
        {
            get => DataInternal;
            set => DataInternal = value;
        }

        /// <summary>
        /// What the data holds, read from the protocol the print was captured with (the values of
        /// Ralvorix.PassiveScanning.Domain.CaptureProtocol). HTTP prints of the active scan (message
        /// type 0) hold the HTTP servers; the passive scan's hold one user agent each.
        /// </summary>
        public FingerPrintType FingerPrintType
        {
            get
            {
                switch (Protocol)
                {
                    case 8: return FingerPrintType.Dhcpv4Info;
                    case 16: return FingerPrintType.Dhcpv6Info;
                    case 32: return MessageType == 0 ? FingerPrintType.HttpServers : FingerPrintType.HttpUserAgent;
                    case 64: return FingerPrintType.Smb;
                    case 128: return FingerPrintType.NetbiosData;
                    case 256: return FingerPrintType.Snmp;
                    case 512: return FingerPrintType.Ssh;
                    case 1024: return FingerPrintType.Telnet;
                    case 2048: return FingerPrintType.BonjourServices;
                    case 4096: return FingerPrintType.Upnp;
                    case 8192: return FingerPrintType.OpenPorts;
                    case 16384: return FingerPrintType.Ftp;
                    default: return FingerPrintType.Unknown;
                }
            }
        }

        /// <summary>
        /// When the print was written, as ticks (the print keeps no other date).
        /// </summary>
        public long CreatedDateTicks => LastChanged.Ticks;

        /// <summary>
        /// The print of captured data of the device with the MAC address, written now.
        /// </summary>
        public static DeviceFingerPrint MapFromCaptureDetails(PrineMex.Utilities.IDateTimeService dateTimeService, Ralvorix.PassiveScanning.Domain.CaptureDetailsData data, string macAddress)
        {
            return new DeviceFingerPrint(dateTimeService)
            {
                Id = data.Id,
                MacAddress = macAddress,
                Protocol = (int)data.Protocol,
                MessageType = data.MessageType,
                Data = data.Data,
                IsDirty = data.IsDirty
            };
        }

        /// <summary>
        /// The print as the passive scanner keeps it.
        /// </summary>
        public static Ralvorix.PassiveScanning.Domain.CaptureDetailsData MapToCaptureDetails(DeviceFingerPrint print)
        {
            return new Ralvorix.PassiveScanning.Domain.CaptureDetailsData((Ralvorix.PassiveScanning.Domain.CaptureProtocol)print.Protocol, print.MessageType, print.Data, print.IsDirty)
            {
                Id = print.Id
            };
        }
    }
}
