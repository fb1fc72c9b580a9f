namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One SMBIOS value and the length its database column allows.
    /// </summary>
    public class SMBiosField
    {
        public string Value { get; set; }

        public int MaxLength { get; set; }
    }
}
