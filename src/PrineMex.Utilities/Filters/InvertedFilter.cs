namespace PrineMex.Utilities.Filters
{
    /// <summary>
    /// Matches what the inner filter does not.
    /// </summary>
    public class InvertedFilter<T> : IFilter<T>
    {
        private readonly IFilter<T> _inner;

        public InvertedFilter(IFilter<T> inner)
        {
            _inner = inner;
        }

        public bool IsMatch(T value)
        {
            return !_inner.IsMatch(value);
        }
    }
}
