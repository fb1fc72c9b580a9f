// Stands in for Microsoft.Graph.DeviceManagementExchangeAccessStateReason of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum DeviceManagementExchangeAccessStateReason
    {
        none,
        unknown,
        exchangeGlobalRule,
        exchangeIndividualRule,
        exchangeDeviceRule,
        exchangeUpgrade,
        exchangeMailboxPolicy,
        other,
        compliant,
        notCompliant,
        notEnrolled,
        unknownLocation,
        mfaRequired,
        azureADBlockDueToAccessPolicy,
        compromisedPassword,
        deviceNotKnownWithManagedApp,
        unknownFutureValue
    }
}
