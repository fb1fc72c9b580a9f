namespace LS.Models.Powershell
{
    /// <summary>
    /// One value a PowerShell scan definition returned for an asset: the column (Name) and the
    /// row (RowIndex, from 1) of the result table it is in.
    /// </summary>
    public class PowershellResult
    {
        public int RowIndex { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
