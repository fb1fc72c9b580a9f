// Stands in for Microsoft.Graph.ComplianceState of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum ComplianceState
    {
        unknown,
        compliant,
        noncompliant,
        conflict,
        error,
        inGracePeriod,
        configManager,
        unknownFutureValue
    }
}
