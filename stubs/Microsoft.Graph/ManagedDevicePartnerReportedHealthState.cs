// Stands in for Microsoft.Graph.ManagedDevicePartnerReportedHealthState of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum ManagedDevicePartnerReportedHealthState
    {
        unknown,
        activated,
        deactivated,
        secured,
        lowSeverity,
        mediumSeverity,
        highSeverity,
        unresponsive,
        compromised,
        misconfigured,
        unknownFutureValue
    }
}
