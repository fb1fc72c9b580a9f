using System.Collections.Generic;

namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by AdObjectMap.
    /// </summary>
    public class AdObject
    {
        public int Id { get; set; }

        public string SamAccountName { get; set; }

        public virtual ICollection<AdComputer> AdComputers { get; set; } = new List<AdComputer>();
    }
}
