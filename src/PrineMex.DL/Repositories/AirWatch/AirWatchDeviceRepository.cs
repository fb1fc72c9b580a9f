/*
 * Finds AirWatch devices either by asset id, through the base FirstOrDefault, or by UUID with a
 * case-insensitive match.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.AirWatch;
using PrineMex.IDL.Toolkit;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.AirWatch
{
    public class AirWatchDeviceRepository : RepositoryBase<AirWatchDevice>, IAirWatchDeviceRepository
    {
        public AirWatchDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public AirWatchDevice FindByAssetId(int assetId, IDbContext context) 
        {
            return this.FirstOrDefault(x => x.AssetId == assetId, context);
        }

        /// <summary>
        /// Both sides are lowercased, so the match ignores case; for example, "AB-12" finds a
        /// stored "ab-12". The value of fetchType is handed to Include before the lookup.
        /// </summary>
        public AirWatchDevice FindByUuid(string uuid, FetchType fetchType, IDbContext context) 
        { 
            return this.GetDbSet(context)
                .Include(fetchType)
                .FirstOrDefault(x => x.Uuid.ToLower() == uuid.ToLower());
        }
    }
}
