using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Resources;
using System.ServiceModel;

namespace PrineMex.SA.Connected_Services.EchoConfigurationServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EchoConfigurationServiceClient : System.ServiceModel.ClientBase<IEchoConfigurationService>, IEchoConfigurationService {
        public EchoConfigurationServiceClient() {
        }
        
        public EchoConfigurationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EchoConfigurationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EchoConfigurationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EchoConfigurationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void DeleteAssetScanData(System.Guid relayKey, System.Collections.Generic.List<System.Guid> assetDataIds) {
            base.Channel.DeleteAssetScanData(relayKey, assetDataIds);
        }
        
        public void UpdateConfiguration(System.Guid relayKey, System.Collections.Generic.List<AssetInfo> updatedAssets, System.Collections.Generic.List<AssetGroupInfo> updatedAssetGroups) {
            base.Channel.UpdateConfiguration(relayKey, updatedAssets, updatedAssetGroups);
        }
        
        public Company GetCompany(System.Guid relayKey) {
            return base.Channel.GetCompany(relayKey);
        }
        
        public System.Collections.Generic.List<AssetData> GetAssetData(System.Guid relayKey) {
            return base.Channel.GetAssetData(relayKey);
        }
        
        public VerifyRelayDto VerifyRelay(System.Guid relayKey, string licenseKey) {
            return base.Channel.VerifyRelay(relayKey, licenseKey);
        }
        
        public OverrideRelayAccessDto OverrideRelayAccess(System.Guid relayKey, string licenseKey) {
            return base.Channel.OverrideRelayAccess(relayKey, licenseKey);
        }
        
        public void DisableRelay(System.Guid relayKey) {
            base.Channel.DisableRelay(relayKey);
        }
    }
}
