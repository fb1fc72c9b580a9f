using LS.DAL.Windows;

namespace LS.Controllers.WindowsCluster
{
    /// <summary>
    /// The Windows clusters of the inventory.
    /// </summary>
    public class WindowsClusterController
    {
        private readonly WindowsClusterRepository _repository;

        public WindowsClusterController(WindowsClusterRepository repository)
        {
            _repository = repository;
        }
    }
}
