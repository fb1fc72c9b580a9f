using System.ComponentModel.DataAnnotations.Schema;
namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPoolPatchMap.
    /// </summary>
    public class CitrixPoolPatch
    {
        public int PatchId { get; set; }

        public int PoolId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long Size { get; set; }

        public string Version { get; set; }

        public string AfterApplyGuidance { get; set; }

        public bool? Applied { get; set; }

        public virtual CitrixPool Pool { get; set; }

        /// <summary>
        /// The patch's opaque reference on the pool (not stored).
        /// </summary>
        [NotMapped]
        public string Key { get; set; }

        /// <summary>
        /// On how many hosts the patch is applied (not stored).
        /// </summary>
        [NotMapped]
        public long AppliedCount { get; set; }
    }
}
