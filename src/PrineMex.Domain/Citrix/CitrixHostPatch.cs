using System;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixHostPatchMap.
    /// </summary>
    public class CitrixHostPatch
    {
        public int PatchId { get; set; }

        public int HostId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long Size { get; set; }

        public string Version { get; set; }

        public DateTime? Applied { get; set; }
    }
}
