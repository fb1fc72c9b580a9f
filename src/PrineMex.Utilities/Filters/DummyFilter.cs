namespace PrineMex.Utilities.Filters
{
    /// <summary>
    /// Gives the same answer for every value.
    /// </summary>
    public class DummyFilter<T> : IFilter<T>
    {
        private readonly bool _result;

        public DummyFilter(bool result)
        {
            _result = result;
        }

        public bool IsMatch(T value)
        {
            return _result;
        }
    }
}
