namespace PrineMex.Domain.Powershell
{
    /// <summary>
    /// Entity mapped by PowershellColumnDefinitionMap.
    /// </summary>
    public class PowershellColumnDefinition
    {
        public int PowershellColumnDefinitionId { get; set; }

        public int PowershellDefinitionId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }
    }
}
