using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;

namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "AssetData", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    public class AssetData : EntityBase {
        [OptionalField()]
        private Guid AssetIdField;

        [OptionalField()]
        private DateTime DateField;

        [OptionalField()]
        private byte[] ScanField;

        [OptionalField()]
        private byte[] ScanInternalField;

        [DataMember()]
        public Guid AssetId {
            get {
                return this.AssetIdField;
            }
            set {
                if ((this.AssetIdField.Equals(value) != true)) {
                    this.AssetIdField = value;
                    this.RaisePropertyChanged("AssetId");
                }
            }
        }

        [DataMember()]
        public DateTime Date {
            get {
                return this.DateField;
            }
            set {
                if ((this.DateField.Equals(value) != true)) {
                    this.DateField = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember()]
        public byte[] Scan {
            get {
                return this.ScanField;
            }
            set {
                if ((object.ReferenceEquals(this.ScanField, value) != true)) {
                    this.ScanField = value;
                    this.RaisePropertyChanged("Scan");
                }
            }
        }

        [DataMember()]
        public byte[] ScanInternal {
            get {
                return this.ScanInternalField;
            }
            set {
                if ((object.ReferenceEquals(this.ScanInternalField, value) != true)) {
                    this.ScanInternalField = value;
                    this.RaisePropertyChanged("ScanInternal");
                }
            }
        }
    }
}
