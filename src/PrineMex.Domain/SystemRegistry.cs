namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemRegistryMap.
    /// </summary>
    public class SystemRegistry
    {
        public int RegId { get; set; }

        public string Rootkey { get; set; }

        public string RegPath { get; set; }

        public string Regvalue { get; set; }

        public bool Enabled { get; set; }
    }
}
