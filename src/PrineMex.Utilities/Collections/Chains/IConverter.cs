namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// Turns a value into its normal form; null when it has none.
    /// </summary>
    public interface IConverter<T>
    {
        T Convert(T value);
    }
}
