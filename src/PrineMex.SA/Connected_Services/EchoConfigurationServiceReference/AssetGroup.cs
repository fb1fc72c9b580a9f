using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "AssetGroup", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    public class AssetGroup : EntityBase {
        [OptionalField()]
        private List<Asset> AssetsField;

        [OptionalField()]
        private byte[] ConfigField;

        [OptionalField()]
        private bool IsDefaultGroupField;

        [OptionalField()]
        private bool IsUpdatedField;

        [OptionalField()]
        private Guid RelayKeyField;

        [OptionalField()]
        private AssetGroupStatus StatusField;

        [DataMember()]
        public List<Asset> Assets {
            get {
                return this.AssetsField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetsField, value) != true)) {
                    this.AssetsField = value;
                    this.RaisePropertyChanged("Assets");
                }
            }
        }

        [DataMember()]
        public byte[] Config {
            get {
                return this.ConfigField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigField, value) != true)) {
                    this.ConfigField = value;
                    this.RaisePropertyChanged("Config");
                }
            }
        }

        [DataMember()]
        public bool IsDefaultGroup {
            get {
                return this.IsDefaultGroupField;
            }
            set {
                if ((this.IsDefaultGroupField.Equals(value) != true)) {
                    this.IsDefaultGroupField = value;
                    this.RaisePropertyChanged("IsDefaultGroup");
                }
            }
        }

        [DataMember()]
        public bool IsUpdated {
            get {
                return this.IsUpdatedField;
            }
            set {
                if ((this.IsUpdatedField.Equals(value) != true)) {
                    this.IsUpdatedField = value;
                    this.RaisePropertyChanged("IsUpdated");
                }
            }
        }

        [DataMember()]
        public Guid RelayKey {
            get {
                return this.RelayKeyField;
            }
            set {
                if ((this.RelayKeyField.Equals(value) != true)) {
                    this.RelayKeyField = value;
                    this.RaisePropertyChanged("RelayKey");
                }
            }
        }

        [DataMember()]
        public AssetGroupStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
    }
}
