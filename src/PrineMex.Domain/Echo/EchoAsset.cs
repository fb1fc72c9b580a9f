using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Entity mapped by EchoAssetMap.
    /// </summary>
    public class EchoAsset
    {
        public Guid Id { get; set; }

        public PrineMex.Domain.Enums.EchoAssetStatus Status { get; set; }

        public string ComputerUnique { get; set; }

        public DateTime Created { get; set; }

        public DateTime LastChanged { get; set; }

        public DateTime? DeletedDate { get; set; }

        public Guid EchoGroupID { get; set; }

        public int? AssetID { get; set; }

        public virtual Asset Asset { get; set; }

        // The relay's names for fields the local asset has.
        public Guid AssetGroupId => EchoGroupID;

        public DateTime CreationDate => Created;

        public int State => (int)Status;

        public DateTime? LastSeen => LastChanged;

        // The asset fields the relay service keeps (sent to it by the relay configuration sync);
        // the local database has no columns for them.

        [NotMapped]
        public string Determination { get; set; }

        [NotMapped]
        public int AssetType { get; set; }

        [NotMapped]
        public string Description { get; set; }

        [NotMapped]
        public string IPAddress { get; set; }

        [NotMapped]
        public string OpSystem { get; set; }

        [NotMapped]
        public int OpSystemId { get; set; }

        [NotMapped]
        public string OpSystemName { get; set; }

        [NotMapped]
        public string Architecture { get; set; }

        [NotMapped]
        public int MonitorState { get; set; }

        [NotMapped]
        public int NatState { get; set; }

        [NotMapped]
        public int PingState { get; set; }

        [NotMapped]
        public int VLANId { get; set; }

        [NotMapped]
        public string Domain { get; set; }

        [NotMapped]
        public int WMIState { get; set; }

        [NotMapped]
        public int SNMPState { get; set; }

        [NotMapped]
        public int AIState { get; set; }

        [NotMapped]
        public int ComState { get; set; }

        [NotMapped]
        public string HWModelName { get; set; }

        [NotMapped]
        public string HWManufacturer { get; set; }

        [NotMapped]
        public string HWSerialNumber { get; set; }

        [NotMapped]
        public string DefaultCredential { get; set; }

        [NotMapped]
        public int PingStateByAgent { get; set; }

        public DateTime Updated => LastChanged;
    }
}
