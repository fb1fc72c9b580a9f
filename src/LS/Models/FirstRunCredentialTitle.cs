namespace LS.Models
{
    /// <summary>
    /// A kind of credential on a first-run wizard page, e.g. "Windows (domain or local)".
    /// </summary>
    public class FirstRunCredentialTitle
    {
        public string Name { get; set; }
    }
}
