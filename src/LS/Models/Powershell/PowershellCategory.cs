namespace LS.Models.Powershell
{
    /// <summary>
    /// A category of PowerShell scan definitions, as the asset page groups their results.
    /// </summary>
    public class PowershellCategory
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
