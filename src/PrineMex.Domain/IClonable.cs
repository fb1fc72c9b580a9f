namespace PrineMex.Domain
{
    /// <summary>
    /// An item a cache hands out as a copy, so callers cannot change the cached one.
    /// </summary>
    public interface IClonable<T>
    {
        T Clone();
    }
}
