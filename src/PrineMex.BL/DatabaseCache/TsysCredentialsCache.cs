/*
 * Caches every tsysCredentials row as an ICredential keyed by int. Each Credential is built from
 * the raw row, the credential encryption from IScanConfig, and RenameWorkgroupCredential from
 * scanConfig.TsysConfig.Config. That config row must therefore exist when credentials are created.
 */
using System.Data;

using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.DL.Infrastructure;
using PrineMex.BL.Credentials;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysCredentialsCache : SimpleDataCache<int, ICredential>
    {
        private readonly IScanConfig scanConfig;

        public TsysCredentialsCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysCredentials");
        }

        protected override ICredential CreateData(DataRow data)
        {
            return new Credential(data, scanConfig.CredentialEncryption, scanConfig.TsysConfig.Config.RenameWorkgroupCredential);
        }
    }
}
