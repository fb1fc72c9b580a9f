/*
 * Four states starting at zero, so a default value reads as NotConfigured.
 */
namespace PrineMex.VproAmt
{
    public enum ProvisioningState
    {
        NotConfigured = 0,
        SetupInProgress = 1,
        Configured = 2,
        Unknown = 3
    }
}
