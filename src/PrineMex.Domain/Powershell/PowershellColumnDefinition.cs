namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellColumnDefinitionMap.
    /// </summary>
    public class PowershellColumnDefinition
    {
    }
}
