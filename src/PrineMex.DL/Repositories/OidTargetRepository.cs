using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Oid;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The custom OID targets: which OIDs to read from which SNMP assets. A target names the assets
    /// it is for by its type (one asset, an asset type, an asset group, an IP range or a report)
    /// and may narrow them to a manufacturer and model.
    /// </summary>
    public class OidTargetRepository : RepositoryBase<OidTarget>, IOidTargetRepository
    {
        private const int TargetTypeAsset = 1;
        private const int TargetTypeAssetType = 2;
        private const int TargetTypeAssetGroup = 3;
        private const int TargetTypeIpRange = 4;
        private const int TargetTypeReport = 5;

        private readonly IDynamicGroupRepository _dynamicGroupRepository;

        public OidTargetRepository(IDbContextFactory dbContextFactory, IDynamicGroupRepository dynamicGroupRepository) : base(dbContextFactory)
        {
            _dynamicGroupRepository = dynamicGroupRepository;
        }

        /// <summary>
        /// The enabled targets that apply to the asset.
        /// </summary>
        public List<OidTarget> GetOidTargets(int assetId, int assetType, string manufacturer, string model, string ipAddress, bool isSqlServer, string scanServer, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var targets = GetDbSet(contextManager.Context).Where(t => t.Enabled).ToList();
                return targets.Where(t => Matches(t.Manufacturer, manufacturer) && Matches(t.Model, model)
                                          && AppliesTo(t, assetId, assetType, ipAddress, isSqlServer, scanServer, contextManager.Context))
                              .ToList();
            }
        }

        public OidTarget GetOidTarget(int targetId, IDbContext context)
        {
            return FirstOrDefault(t => t.OidTargetId == targetId, context);
        }

        /// <summary>
        /// Whether the report (a view with an AssetID column) lists the asset.
        /// </summary>
        public bool IsAssetIdInReport(int assetId, string reportQuery, bool isSqlServer, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                string sql = "SELECT COUNT(*) FROM [" + reportQuery.Replace("]", "]]") + "] WHERE AssetID = @p0";
                return contextManager.Context.Database.SqlQuery<int>(sql, new System.Data.SqlClient.SqlParameter("@p0", assetId)).FirstOrDefault() > 0;
            }
        }

        /// <summary>
        /// Whether the asset is a member of the (dynamic) asset group on this scan server.
        /// </summary>
        public bool IsAssetIdInDynamicGroup(int assetGroupId, int assetId, string scanServer)
        {
            var members = _dynamicGroupRepository.Querybuilder(assetGroupId, scanServer, assetId);
            return members != null && members.Rows.Count > 0;
        }

        private bool AppliesTo(OidTarget target, int assetId, int assetType, string ipAddress, bool isSqlServer, string scanServer, IDbContext context)
        {
            switch (target.TargetType)
            {
                case TargetTypeAsset:
                    return target.AssetId == assetId;
                case TargetTypeAssetType:
                    return target.AssetType == assetType;
                case TargetTypeAssetGroup:
                    return target.AssetGroupId.HasValue && IsAssetIdInDynamicGroup(target.AssetGroupId.Value, assetId, scanServer);
                case TargetTypeIpRange:
                    return target.IprangeId.HasValue && IsInIpRange(target.IprangeId.Value, ipAddress, context);
                case TargetTypeReport:
                    return !string.IsNullOrEmpty(target.Reportquery) && IsAssetIdInReport(assetId, target.Reportquery, isSqlServer, context);
                default:
                    return false;
            }
        }

        private static bool IsInIpRange(int ipRangeId, string ipAddress, IDbContext context)
        {
            var range = context.Set<IpRangeScanningTarget>().FirstOrDefault(r => r.Id == ipRangeId);
            if (range == null || string.IsNullOrEmpty(ipAddress))
            {
                return false;
            }

            long ip = IpTools.IPtoIPnumeric(ipAddress);
            return ip >= IpTools.IPtoIPnumeric(range.Ipstart) && ip <= IpTools.IPtoIPnumeric(range.Ipend);
        }

        /// <summary>
        /// An empty target value matches anything; otherwise the values must be equal, ignoring case.
        /// </summary>
        private static bool Matches(string targetValue, string assetValue)
        {
            return string.IsNullOrEmpty(targetValue) || string.Equals(targetValue.Trim(), assetValue?.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
