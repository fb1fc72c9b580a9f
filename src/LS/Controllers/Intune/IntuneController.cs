using System.Collections.Generic;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.Intune;

namespace LS.Controllers.Intune
{
    /// <summary>
    /// The Intune data of an asset: the managed device, its apps and its action results.
    /// </summary>
    public class IntuneController
    {
        private readonly IntuneRepository _repository;

        public IntuneController(IntuneRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The Intune device scanned as the given asset, or null.
        /// </summary>
        public IntuneDevice GetDeviceForAssetId(int assetId)
        {
            return ModelLoader.Load<IntuneDevice>(_repository.GetDeviceByAssetId(assetId), "Id=IntuneDeviceId").FirstOrDefault();
        }

        public List<IntuneApplication> GetApplicationsForDeviceByAssetId(int assetId)
        {
            return ModelLoader.Load<IntuneApplication>(_repository.GetApplicationsByAssetId(assetId));
        }

        public List<IntuneDeviceActionResult> GetDeviceActionResultsForDeviceByAssetId(int assetId)
        {
            return ModelLoader.Load<IntuneDeviceActionResult>(_repository.GetDeviceActionResultsByAssetId(assetId));
        }
    }
}
