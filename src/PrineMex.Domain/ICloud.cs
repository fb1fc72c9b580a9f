namespace PrineMex.Domain
{
    /// <summary>
    /// An entity that the cloud platform also knows, by its cloud id.
    /// </summary>
    public interface ICloud
    {
        string CloudId { get; }
    }
}
