namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Asset", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Mod" +
        "el")]
    public class Asset : EntityBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AddDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<AssetData> AssetDataListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid AssetGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AssetStatus StatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime AddDate {
            get {
                return this.AddDateField;
            }
            set {
                if ((this.AddDateField.Equals(value) != true)) {
                    this.AddDateField = value;
                    this.RaisePropertyChanged("AddDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<AssetData> AssetDataList {
            get {
                return this.AssetDataListField;
            }
            set {
                if ((object.ReferenceEquals(this.AssetDataListField, value) != true)) {
                    this.AssetDataListField = value;
                    this.RaisePropertyChanged("AssetDataList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AssetGroupId {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    }
}
