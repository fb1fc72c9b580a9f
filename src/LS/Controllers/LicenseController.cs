using System;
using LS.DAL;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.Controllers
{
    /// <summary>
    /// The licence key entered in the web console (tsysconfig.licensekey, the key the scanning
    /// service reads): checking a typed key and storing it.
    /// </summary>
    public class LicenseController
    {
        private readonly ConfigRepository _configRepository;
        private readonly AssetRepository _assetRepository;

        public LicenseController(ConfigRepository configRepository, AssetRepository assetRepository)
        {
            _configRepository = configRepository;
            _assetRepository = assetRepository;
        }

        public License CreateLicenseWithKey(string licenseKey)
        {
            return new License(licenseKey);
        }

        /// <summary>
        /// Error and Emsg say why the licence cannot be used: no key, a key that is not valid,
        /// an expired licence or fewer licensed assets than the installation has.
        /// </summary>
        public JsReturnObject IsValidLicense(License license)
        {
            var result = new JsReturnObject();
            switch (license.Status)
            {
                case LicenseStatus.Valid:
                    if (license.AboveAssetLimit(_assetRepository.GetAssetCount()))
                    {
                        result.Error = true;
                        result.Emsg = Tr.Do("This license covers fewer assets than this installation has.");
                    }
                    break;
                case LicenseStatus.NoKey:
                    result.Error = true;
                    result.Emsg = Tr.Do("No license key was entered.");
                    break;
                case LicenseStatus.Expired:
                    result.Error = true;
                    result.Emsg = Tr.Do("This license has expired.");
                    break;
                default:
                    result.Error = true;
                    result.Emsg = Tr.Do("This license key is not valid.");
                    break;
            }
            result.ReturnValue = license.Status.ToString();
            return result;
        }

        /// <summary>
        /// The vendor's page that activates the licence for this installation.
        /// </summary>
        public string GetActivationUrl(License license)
        {
            return "https://www.vendor.example/activate/?pid=" + Uri.EscapeDataString(license.OrderReference ?? "");
        }

        public bool IsLicenseFilledIn()
        {
            System.Data.DataTable config = _configRepository.GetConfig();
            return config.Rows.Count > 0 && !Strings.IsDBNullOrEmpty(config.Rows[0]["licensekey"]);
        }

        /// <summary>
        /// Stores the licence's key and reloads the cached licence.
        /// </summary>
        public void AddLicense(License license)
        {
            DB.ExecuteNonQuery("UPDATE tsysconfig SET licensekey = @key", DB.NewDBParameter("@key", license.Key ?? ""));
            CacheController.SetCacheItem(CacheItem.License, License.Load());
        }
    }
}
