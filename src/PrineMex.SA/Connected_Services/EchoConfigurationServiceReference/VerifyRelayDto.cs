using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "VerifyRelayDto", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Dto")]
    public class VerifyRelayDto : object, IExtensibleDataObject, INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private System.Nullable<System.Guid> AgentKeyField;
        
        [OptionalField()]
        private string MessageField;
        
        [OptionalField()]
        private RelayAccessibilty RelayAccessibiltyField;
        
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
        public System.Nullable<System.Guid> AgentKey {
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
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [DataMember()]
        public RelayAccessibilty RelayAccessibilty {
            get {
                return this.RelayAccessibiltyField;
            }
            set {
                if ((this.RelayAccessibiltyField.Equals(value) != true)) {
                    this.RelayAccessibiltyField = value;
                    this.RaisePropertyChanged("RelayAccessibilty");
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
