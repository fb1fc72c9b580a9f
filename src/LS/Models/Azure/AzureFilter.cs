using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>
    /// The resource groups an Azure scanning target is limited to (empty: all).
    /// </summary>
    public class AzureFilter
    {
        public AzureFilter()
        {
            Filters = new List<string>();
        }

        public List<string> Filters { get; set; }
    }
}
