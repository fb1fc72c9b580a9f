namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// What a PowerShell definition's script gives: the scan runs file, data and source definitions.
    /// </summary>
    public enum PowershellDefinitionType
    {
        File = 1,
        Data = 2,
        Source = 3
    }
}
