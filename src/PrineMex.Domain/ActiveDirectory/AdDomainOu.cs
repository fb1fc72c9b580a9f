namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by AdDomainOuMap.
    /// </summary>
    public class AdDomainOu
    {
        public int Id { get; set; }

        public int AdDomainId { get; set; }

        public string Ou { get; set; }
    }
}
