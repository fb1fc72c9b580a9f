using System.Collections.Generic;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// A vCenter inventory folder as read during a scan (not stored): its children grouped by the
    /// managed-object type (such as "Folder" or "ClusterComputeResource") and its parent's key.
    /// </summary>
    public class Folder
    {
        public string InternalKey { get; set; }

        public string Name { get; set; }

        public List<string> ChildType { get; set; } = new List<string>();

        public Dictionary<string, List<string>> ChildEntities { get; set; } = new Dictionary<string, List<string>>();

        public string ParentId { get; set; }
    }
}
