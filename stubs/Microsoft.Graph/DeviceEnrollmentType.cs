// Stands in for Microsoft.Graph.DeviceEnrollmentType of Microsoft.Graph 4.x (not usable here, see the project file):
// the Graph enumeration, its members spelt as in Graph's JSON.
namespace Microsoft.Graph
{
    public enum DeviceEnrollmentType
    {
        unknown,
        userEnrollment,
        deviceEnrollmentManager,
        appleBulkWithUser,
        appleBulkWithoutUser,
        windowsAzureADJoin,
        windowsBulkUserless,
        windowsAutoEnrollment,
        windowsBulkAzureDomainJoin,
        windowsCoManagement,
        windowsAzureADJoinUsingDeviceAuth,
        appleUserEnrollment,
        appleUserEnrollmentWithServiceAccount,
        azureAdJoinUsingAzureVmExtension,
        androidEnterpriseDedicatedDevice,
        androidEnterpriseFullyManaged,
        androidEnterpriseCorporateWorkProfile,
        unknownFutureValue
    }
}
