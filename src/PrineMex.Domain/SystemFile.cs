namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemFileMap.
    /// </summary>
    public class SystemFile
    {
        public int VersionId { get; set; }

        public string Searchfile { get; set; }

        public bool Enabled { get; set; }
    }
}
