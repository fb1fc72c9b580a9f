using LS.IDAL.AirWatch;

namespace LS.Controllers.AirWatch
{
    /// <summary>
    /// The AirWatch data of an asset.
    /// </summary>
    public class AirWatchController
    {
        private readonly IAirWatchRepository _repository;

        /// <summary>
        /// Reads through the default AirWatch repository.
        /// </summary>
        public AirWatchController() : this(new LS.DAL.AirWatch.AirWatchRepository())
        {
        }

        public AirWatchController(IAirWatchRepository repository)
        {
            _repository = repository;
        }
    }
}
