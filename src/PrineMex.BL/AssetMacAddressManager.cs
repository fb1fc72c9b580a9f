using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using EntityFramework.Toolkit;
using PrineMex.BL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.BL
{
    public class AssetMacAddressManager : IAssetMacAddressManager
    {
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IDateTimeService _dateTimeService;

        public AssetMacAddressManager(IAssetMacAddressRepository assetMacAddressRepository, IDateTimeService dateTimeService)
        {
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context)
        {
            return _assetMacAddressRepository.GetAllAssetIdsByMacAddress(macAddress, context);
        }

        /// <summary>   Gets the distinct asset ids of all given mac addresses.   </summary>
        ///
        /// <param name="macAddresses">         The mac addresses.      </param>
        /// <param name="context">              The context.            </param>
        /// <param name="tsysMacBlacklist">     (Optional) The tsys
        ///                                     mac blacklist.          </param>
        ///
        /// <returns>   A list of.  </returns>
        public List<int> GetAllAssetIdsByMacAddresses(IMacAddressCollection macAddresses, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null)
        {
            // The filter exists only when a blacklist cache is passed; without one, every MAC is
            // looked up.
            MacAddressBlackListFilter blacklistFilter = null;
            if (tsysMacBlacklist != null)
            {
                blacklistFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.AssetProperties), tsysMacBlacklist);
            }

            var assetIds = new List<int>();
            foreach (string macAddress in macAddresses)
            {
                // Blacklisted MACs are skipped, so assets sharing a listed address are never
                // matched through it.
                if (blacklistFilter != null && blacklistFilter.IsMatch(macAddress))
                {
                    continue;
                }
                var ids = GetAllAssetIdsByMacAddress(macAddress, context);
                if (ids.Count>0)
                {
                    assetIds.AddRange(ids);
                }
            }
            // One asset can own several of the given MACs, so ids are de-duplicated. For example,
            // MACs A→[5], B→[5,7] give [5,7]. An empty collection gives an empty list.
            return assetIds.Distinct().ToList();
        }

        /// <summary>   Gets the asset ids of the given mac addresses, except my asset.   </summary>
        ///
        /// <param name="macAddresses">         The mac addresses.      </param>
        /// <param name="myAssetId">            Identifier for my asset.</param>
        /// <param name="context">              The context.            </param>
        /// <param name="tsysMacBlacklist">     (Optional) The tsys
        ///                                     mac blacklist.          </param>
        ///
        /// <returns>   A list of.  </returns>
        public List<int> GetOtherAssetIdsByMacAddresses(IMacAddressCollection macAddresses, int myAssetId, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null)
        {
            // Removes the caller's own id, leaving only other assets sharing a non-blacklisted
            // MAC.
            return GetAllAssetIdsByMacAddresses(macAddresses, context, tsysMacBlacklist).Where(x => x != myAssetId).ToList();
        }

        public AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, IDbContext context)
        {
            return _assetMacAddressRepository.CreateMacAddress(assetMacAddress, context);
        }

        public List<AssetMacAddress> FillMacAddressesWithNewMacAddress(string mac, IDbContext dbContext)
        {
            var macAddresses = new List<AssetMacAddress>();

            //empty list if mac address is already known...
            if (GetAllAssetIdsByMacAddress(mac, dbContext).Count > 0)
            {
                return macAddresses;
            }
            //..otherwise, fill
            var macAddress = new AssetMacAddress {
                LastChanged = _dateTimeService.GetDatabaseDateTime(),
                Mac = mac 
            };
            macAddresses.Add(macAddress);

            return macAddresses;
        }
    }
}
