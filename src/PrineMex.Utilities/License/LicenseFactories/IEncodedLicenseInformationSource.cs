using System.Data;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// Where the stored licence key is read from.
    /// </summary>
    public interface IEncodedLicenseInformationSource
    {
        EncodedLicenseInformation GetInformation(IDbConnection connection);
    }
}
