/*
 * Reads the encoded license key from the licensekey column of Tsysconfig and wraps it in
 * EncodedLicenseInformation. The scalar is converted by FixDbNull<string>, and calls on one
 * instance are serialized by _lock.
 */
using System.Data;
using PrineMex.Utilities;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Licenses.LicenseFactories
{
    public class TsysConfigLicenseInformationSource : IEncodedLicenseInformationSource
    {
        private readonly object _lock = new object();

        public TsysConfigLicenseInformationSource()
        {
        }

        public EncodedLicenseInformation GetInformation(IDbConnection connection)
        {
            string encodedLicense;
            lock (_lock)
            {
                // The NOLOCK hint lets the read go ahead without waiting for locks held by writers
                // on Tsysconfig.
                encodedLicense = DB.Instance.ExecuteScalar(connection, @"SELECT Tsysconfig.licensekey FROM Tsysconfig WITH (NOLOCK);", new IDbDataParameter[0]).FixDbNull<string>();
            }
            return new EncodedLicenseInformation(encodedLicense);
        }
    }
}
