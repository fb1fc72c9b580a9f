/*
 * Loads the domain controllers assigned to this server and keeps one entry per NetBIOS domain
 * name, holding the DNS name of that domain's controller. LoadData returns the rows of
 * tsysDomainControllers for this server, CreateData takes the two columns from each row, and the
 * row type trims both before storing them. Both setters are private and only called from the
 * constructor, so an entry does not change after it is built.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Domain controller DNS names for this server, keyed by NetBIOS domain name without regard to
    /// case.
    /// </summary>
    public class TsysDomainControllersCache : CaseInsensitiveSimpleDataCache<TsysDomainControllersCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysDomainControllersCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // Only rows whose server column equals this server's name are loaded.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDomainControllers WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysDomainControllersCachedRow CreateData(DataRow data)
        {
            // A database null becomes null through FixDbNull, which the row constructor then fails
            // on when it trims.
            return new TsysDomainControllersCachedRow(Utils.FixDbNull<string>(data["domainNetbios"]), Utils.FixDbNull<string>(data["domainControllerDNS"]));
        }
    }

    public class TsysDomainControllersCachedRow : ICachedData<string>
    {
        private string id;
        private string domainControllerDns;

        /// <summary>
        /// Both values are trimmed, so a null column for either one throws here.
        /// </summary>
        public TsysDomainControllersCachedRow(string domainNetbios, string domainControllerDns)
        {
            // The trimmed NetBIOS name is the key, so padding in the stored value does not affect
            // lookups; two rows that differ only in case or padding share one key.
            SetId(domainNetbios.Trim());
            SetDomainControllerDns(domainControllerDns.Trim());
        }

        #region ICachedData<string> Members

        public string ID
        {
            get
            {
                return id;
            }
        }

        private void SetId(string value)
        {
            id = value;
        }

        #endregion

        public string DomainControllerDns
        {
            get
            {
                return domainControllerDns;
            }
        }

        private void SetDomainControllerDns(string value)
        {
            domainControllerDns = value;
        }
    }
}
