namespace LS.Models
{
    /// <summary>
    /// A kind of credential on a first-run wizard page, e.g. "Windows (domain or local)", with the
    /// icon (under images/) of its credential type.
    /// </summary>
    public class FirstRunCredentialTitle
    {
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
