using System.Data;

namespace LS.IDAL.Windows
{
    /// <summary>
    /// Reads Windows cluster nodes and their clusters.
    /// </summary>
    public interface IWindowsClusterNodeRepository
    {
        DataTable GetWindowsClusterNodeByAssetId(int assetId);

        DataTable GetWindowsClusterById(int windowsClusterId);

        DataTable GetWindowsClusterNodesByWindowsClusterId(int windowsClusterId);
    }
}
