// Stands in for Microsoft.Graph.DeviceRegistrationState of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum DeviceRegistrationState
    {
        notRegistered,
        registered,
        revoked,
        keyConflict,
        approvalPending,
        certificateReset,
        notRegisteredPendingEnrollment,
        unknown,
        unknownFutureValue
    }
}
