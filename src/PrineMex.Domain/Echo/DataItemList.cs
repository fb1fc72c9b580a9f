using System.Collections.Generic;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// The named values of one agent configuration item, in the order they were added.
    /// </summary>
    public class DataItemList : Dictionary<string, string>
    {
    }
}
