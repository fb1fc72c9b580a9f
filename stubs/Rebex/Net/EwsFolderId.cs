// Stands in for Rebex.Net.EwsFolderId (Rebex components, paid): names an Exchange folder.
namespace Rebex.Net
{
    public class EwsFolderId
    {
        private EwsFolderId(string id)
        {
            Id = id;
        }

        public string Id { get; }

        /// <summary>The root of the mailbox's folder tree.</summary>
        public static EwsFolderId Root { get; } = new EwsFolderId("root");

        public override string ToString()
        {
            return Id;
        }
    }
}
