using LS.DAL.HyperV;

namespace LS.Controllers.HyperV
{
    /// <summary>
    /// The Hyper-V event log of an asset.
    /// </summary>
    public class HyperVLogController
    {
        private readonly HyperVLogRepository _repository;

        public HyperVLogController(HyperVLogRepository repository)
        {
            _repository = repository;
        }
    }
}
