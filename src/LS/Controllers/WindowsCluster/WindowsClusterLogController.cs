using LS.DAL.Windows;

namespace LS.Controllers.WindowsCluster
{
    /// <summary>
    /// The Windows cluster event log of an asset.
    /// </summary>
    public class WindowsClusterLogController
    {
        private readonly WindowsClusterLogRepository _repository;

        public WindowsClusterLogController(WindowsClusterLogRepository repository)
        {
            _repository = repository;
        }
    }
}
