using System.Linq;
using LS.DAL.HyperV;
using LS.DAL.Windows;
using LS.IDAL.HyperV;
using LS.Models;
using LS.Models.HyperV;

namespace LS.Controllers.HyperV
{
    /// <summary>
    /// The Hyper-V guest behind an asset, with the cluster and Hyper-V logs that mention it.
    /// </summary>
    public class HyperVGuestController
    {
        private readonly IHyperVGuestRepository _repository;
        private readonly WindowsClusterLogRepository _windowsClusterLogRepository;
        private readonly HyperVLogRepository _hyperVLogRepository;

        public HyperVGuestController(IHyperVGuestRepository repository, WindowsClusterLogRepository windowsClusterLogRepository, HyperVLogRepository hyperVLogRepository)
        {
            _repository = repository;
            _windowsClusterLogRepository = windowsClusterLogRepository;
            _hyperVLogRepository = hyperVLogRepository;
        }

        /// <summary>
        /// The guest record (the latest, when several hosts report it) of the asset, or null.
        /// </summary>
        public HyperVGuest GetHyperVGuestByGuestAssetId(int guestAssetId)
        {
            return ModelLoader.Load<HyperVGuest>(_repository.GetHyperVGuestByGuestAssetId(guestAssetId), "HyperVGuestId=Id").FirstOrDefault();
        }
    }
}
