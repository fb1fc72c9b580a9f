using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One SMBIOS structure reported by a Linux agent, its fields by column name.
    /// </summary>
    public class SMBiosItem : Dictionary<string, SMBiosField>
    {
    }
}
