namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SysAntivirusMap.
    /// </summary>
    public class SysAntivirus
    {
        public int Id { get; set; }

        public string Software { get; set; }
    }
}
