// Stands in for Microsoft.Graph.ActionState of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum ActionState
    {
        none,
        pending,
        canceled,
        active,
        done,
        failed,
        notSupported,
        unknownFutureValue
    }
}
