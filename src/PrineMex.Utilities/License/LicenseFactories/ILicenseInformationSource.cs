using System.Data;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// Gives the decoded licence; null when the stored key does not check out.
    /// </summary>
    public interface ILicenseInformationSource
    {
        LicenseInformation GetLicenseInformation(IDbConnection connection, LicenseStatus? trialStatus = null);
    }
}
