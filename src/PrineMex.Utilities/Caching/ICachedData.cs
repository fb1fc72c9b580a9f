namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// One cached row, known by its key.
    /// </summary>
    public interface ICachedData<TKey>
    {
        TKey ID { get; }
    }
}
