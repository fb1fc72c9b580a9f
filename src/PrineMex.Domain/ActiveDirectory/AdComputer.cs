namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by AdComputerMap.
    /// </summary>
    public class AdComputer
    {
        public int Id { get; set; }

        public int AdObjectId { get; set; }

        public int AssetId { get; set; }

        public string Ou { get; set; }
    }
}
