using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DataContract(Name = "OverrideRelayAccessDto", Namespace = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Dto")]
    public class OverrideRelayAccessDto : object, IExtensibleDataObject, INotifyPropertyChanged {
        
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private Guid AgentKeyField;
        
        [OptionalField()]
        private string MessageField;
        
        [OptionalField()]
        private Guid OverriddenRelayKeyField;
        
        [OptionalField()]
        private bool SuccessField;
        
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
        public Guid OverriddenRelayKey {
            get {
                return this.OverriddenRelayKeyField;
            }
            set {
                if ((this.OverriddenRelayKeyField.Equals(value) != true)) {
                    this.OverriddenRelayKeyField = value;
                    this.RaisePropertyChanged("OverriddenRelayKey");
                }
            }
        }
        
        [DataMember()]
        public bool Success {
            get {
                return this.SuccessField;
            }
            set {
                if ((this.SuccessField.Equals(value) != true)) {
                    this.SuccessField = value;
                    this.RaisePropertyChanged("Success");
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
