using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.vCenter;

namespace LS.Controllers.vCenter
{
    /// <summary>
    /// The ESXi host behind an asset and the product it runs.
    /// </summary>
    public class VCenterHostController
    {
        private readonly VmwareRepository _repository;

        public VCenterHostController(VmwareRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The host scanned as the given asset, or null.
        /// </summary>
        public Esxi GetHostByAssetId(int assetId)
        {
            return ModelLoader.Load<Esxi>(_repository.GetHostByAssetId(assetId)).FirstOrDefault();
        }

        /// <summary>
        /// The product info of a host, or null.
        /// </summary>
        public VmwareProductInfo GetProductInfoByHostId(int hostId)
        {
            return ModelLoader.Load<VmwareProductInfo>(_repository.GetProductInfoByHostId(hostId)).FirstOrDefault();
        }
    }
}
