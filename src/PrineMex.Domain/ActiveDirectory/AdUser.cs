namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by AdUserMapping.
    /// </summary>
    public class AdUser
    {
        public int Id { get; set; }

        public int? AdObjectId { get; set; }

        public string Username { get; set; }

        public string Userdomain { get; set; }
    }
}
