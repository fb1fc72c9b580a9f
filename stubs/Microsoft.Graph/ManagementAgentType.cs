// Stands in for Microsoft.Graph.ManagementAgentType of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum ManagementAgentType
    {
        eas,
        mdm,
        easMdm,
        intuneClient,
        easIntuneClient,
        configurationManagerClient,
        configurationManagerClientMdm,
        configurationManagerClientMdmEas,
        unknown,
        jamf,
        googleCloudDevicePolicyController,
        microsoft365ManagedMdm,
        msSense,
        intuneAosp,
        unknownFutureValue
    }
}
