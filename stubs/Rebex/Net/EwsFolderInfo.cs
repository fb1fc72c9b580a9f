// Stands in for Rebex.Net.EwsFolderInfo (Rebex components, paid): a folder found in the mailbox.
namespace Rebex.Net
{
    public class EwsFolderInfo
    {
        private EwsFolderInfo(EwsFolderId id)
        {
            Id = id;
        }

        public EwsFolderId Id { get; }
    }
}
