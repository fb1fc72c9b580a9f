using System.Security;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// Connects to and disconnects from network shares.
    /// </summary>
    public interface IFolderConnecter
    {
        /// <summary>
        /// Returns 0 on success, otherwise the error code of the connection attempt.
        /// </summary>
        int Connect(string remotePath, string userName, SecureString password, string assetName);

        void Dispose(string path);
    }
}
