using System;
using System.Runtime.Serialization;

namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference
{
    /// <summary>
    /// The asset fields of the relay's data contract that EchoConfigurationServiceAgent sends and the
    /// generated part of this class does not hold.
    /// </summary>
    public partial class AssetInfo
    {
        [DataMember()]
        public Guid Id { get; set; }

        [DataMember()]
        public string Determination { get; set; }

        [DataMember()]
        public int AssetType { get; set; }

        [DataMember()]
        public string Description { get; set; }

        [DataMember()]
        public DateTime CreationDate { get; set; }

        [DataMember()]
        public string IPAddress { get; set; }

        [DataMember()]
        public string OpSystem { get; set; }

        [DataMember()]
        public int OpSystemId { get; set; }

        [DataMember()]
        public string OpSystemName { get; set; }

        [DataMember()]
        public int State { get; set; }

        [DataMember()]
        public string Architecture { get; set; }

        [DataMember()]
        public int MonitorState { get; set; }

        [DataMember()]
        public int NatState { get; set; }

        [DataMember()]
        public int PingState { get; set; }

        [DataMember()]
        public int VLANId { get; set; }

        [DataMember()]
        public string Domain { get; set; }

        [DataMember()]
        public int WMIState { get; set; }

        [DataMember()]
        public int SNMPState { get; set; }

        [DataMember()]
        public int AIState { get; set; }

        [DataMember()]
        public int ComState { get; set; }

        [DataMember()]
        public string HWModelName { get; set; }

        [DataMember()]
        public string HWManufacturer { get; set; }

        [DataMember()]
        public string HWSerialNumber { get; set; }

        [DataMember()]
        public DateTime? LastSeen { get; set; }

        [DataMember()]
        public string DefaultCredential { get; set; }

        [DataMember()]
        public int PingStateByAgent { get; set; }

        [DataMember()]
        public byte[] Config { get; set; }
    }
}
