namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    /// <summary>
    /// ServiceContract defined in the client namespace
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="EchoConfigurationServiceReference.IEchoConfigurationService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IEchoConfigurationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/DeleteAssetScanData", ReplyAction="urn:IEchoConfigurationService/DeleteAssetScanDataResponse")]
        void DeleteAssetScanData(System.Guid relayKey, System.Collections.Generic.List<System.Guid> assetDataIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/UpdateConfiguration", ReplyAction="urn:IEchoConfigurationService/UpdateConfigurationResponse")]
        void UpdateConfiguration(System.Guid relayKey, System.Collections.Generic.List<AssetInfo> updatedAssets, System.Collections.Generic.List<AssetGroupInfo> updatedAssetGroups);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/GetCompany", ReplyAction="urn:IEchoConfigurationService/GetCompanyResponse")]
        Company GetCompany(System.Guid relayKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/GetAssetData", ReplyAction="urn:IEchoConfigurationService/GetAssetDataResponse")]
        System.Collections.Generic.List<AssetData> GetAssetData(System.Guid relayKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/VerifyRelay", ReplyAction="urn:IEchoConfigurationService/VerifyRelayResponse")]
        VerifyRelayDto VerifyRelay(System.Guid relayKey, string licenseKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/OverrideRelayAccess", ReplyAction="urn:IEchoConfigurationService/OverrideRelayAccessResponse")]
        OverrideRelayAccessDto OverrideRelayAccess(System.Guid relayKey, string licenseKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:IEchoConfigurationService/DisableRelay", ReplyAction="urn:IEchoConfigurationService/DisableRelayResponse")]
        void DisableRelay(System.Guid relayKey);
    }

    /// <summary>
    /// Generic AssetStatus
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="AssetStatus", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Enum")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AssetStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 2,
    }

    /// <summary>
    /// Generic AssetGroupStatus
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="AssetGroupStatus", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Model")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AssetGroupStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 2,
    }

    /// <summary>
    /// Server access management enum for verifying permission
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RelayAccessibilty", Namespace="http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.Domain.Enum")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum RelayAccessibilty {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Denied = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allowed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OverrideRequired = 2,
    }
}
