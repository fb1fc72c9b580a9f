using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "AssetInfo", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    public partial class AssetInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private Guid AssetGroupIdField;
        
        [OptionalField()]
        private Guid AssetIdField;
        
        [OptionalField()]
        private AssetStatus StatusField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember()]
        public Guid AssetGroupId {
            get {
                return this.AssetGroupIdField;
            }
            set {
                if ((this.AssetGroupIdField.Equals(value) != true)) {
                    this.AssetGroupIdField = value;
                    this.RaisePropertyChanged("AssetGroupId");
                }
            }
        }
        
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
        public AssetStatus Status {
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
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
