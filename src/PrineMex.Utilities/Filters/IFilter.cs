namespace PrineMex.Utilities.Filters
{
    /// <summary>
    /// A filter that tells whether a value matches it (e.g. a black list).
    /// </summary>
    public interface IFilter<T>
    {
        bool IsMatch(T value);
    }
}
