using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.ChromeOs;

namespace LS.Controllers.ChromeOs
{
    /// <summary>
    /// The Chrome OS data of an asset and the Chrome OS devices of a user.
    /// </summary>
    public class ChromeOsController
    {
        private readonly ChromeOsRepository _repository;

        public ChromeOsController(ChromeOsRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The Chrome OS device scanned as the given asset, or null.
        /// </summary>
        public ChromeOsEntity GetChromeOsByAssetId(int assetId)
        {
            return ModelLoader.Load<ChromeOsEntity>(_repository.GetChromeOsByAssetId(assetId)).FirstOrDefault();
        }

        public List<ChromeOsRecentUser> GetRecentUsersByAssetId(int assetId)
        {
            return ModelLoader.Load<ChromeOsRecentUser>(_repository.GetRecentUsersByAssetId(assetId));
        }

        public List<ChromeOsVolume> GetVolumesByAssetId(int assetId)
        {
            return ModelLoader.Load<ChromeOsVolume>(_repository.GetVolumesByAssetId(assetId));
        }

        public List<ChromeOsActiveTimeRange> GetActiveTimeRangesByAssetId(int assetId)
        {
            return ModelLoader.Load<ChromeOsActiveTimeRange>(_repository.GetActiveTimeRangesByAssetId(assetId));
        }

        public ChromeOsTpm GetTpmByAssetId(int assetId)
        {
            return ModelLoader.Load<ChromeOsTpm>(_repository.GetTpmByAssetId(assetId)).FirstOrDefault();
        }

        /// <summary>
        /// AssetID, AssetName and OsVersion of the Chrome OS devices a user recently used.
        /// </summary>
        public DataTable GetChromeOsAssetsByEmail(string email)
        {
            return _repository.GetChromeOsAssetsByEmail(email);
        }
    }
}
