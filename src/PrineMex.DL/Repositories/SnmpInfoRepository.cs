/*
 * Provides SnmpInfo lookups by asset, by MAC address and for the whole table, each passing the
 * caller's context to a RepositoryBase helper.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SnmpInfoRepository : RepositoryBase<SnmpInfo>, ISnmpInfoRepository
    {
        public SnmpInfoRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<SnmpInfo> GetByAssetId(int assetId, IDbContext context)
        {
            return FindBy(p => p.AssetID == assetId, context);
        }

        /// <summary>
        /// Matches only rows whose IfMacaddress equals the given string, and no separators or
        /// letters are normalised here.
        /// </summary>
        public bool MacInUse(string macAddress, IDbContext context)
        {
            return Any(p => p.IfMacaddress == macAddress, context);
        }

        public IList<SnmpInfo> GetAllSnmpInfos(IDbContext context)
        {
            return GetAll(context);
        }
    }
}
