using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "Company", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    public class Company : EntityBase {
        [OptionalField()]
        private Guid AgentKeyField;

        [OptionalField()]
        private List<AssetGroup> AssetGroupsField;

        [OptionalField()]
        private bool EnabledField;

        [DataMember()]
        public Guid AgentKey {
            get {
                return this.AgentKeyField;
            }
            set {
                if ((this.AgentKeyField.Equals(value) != true)) {
                    this.AgentKeyField = value;
                    this.RaisePropertyChanged("AgentKey");
                }
            }
        }

        [DataMember()]
        public List<AssetGroup> AssetGroups {
            get {
                return this.AssetGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetGroupsField, value) != true)) {
                    this.AssetGroupsField = value;
                    this.RaisePropertyChanged("AssetGroups");
                }
            }
        }

        [DataMember()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }
    }
}
