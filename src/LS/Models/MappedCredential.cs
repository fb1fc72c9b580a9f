namespace LS.Models
{
    /// <summary>
    /// A scanning credential as a mapping lists it (tsysCredentials).
    /// </summary>
    public class MappedCredential
    {
        public int CredID { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
