using System;
using System.Runtime.Serialization;

namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference
{
    /// <summary>
    /// The asset group fields of the relay's data contract that EchoConfigurationServiceAgent sends and the
    /// generated part of this class does not hold.
    /// </summary>
    public partial class AssetGroupInfo
    {
        [DataMember()]
        public Guid Id { get; set; }

        [DataMember()]
        public Guid? ParentId { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public DateTime AssetGroupCreationDate { get; set; }

        [DataMember()]
        public bool DeleteOffline { get; set; }
    }
}
