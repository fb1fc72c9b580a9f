using System;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A cache of rows keyed by text, found regardless of case.
    /// </summary>
    public abstract class CaseInsensitiveSimpleDataCache<T> : SimpleDataCache<string, T> where T : ICachedData<string>
    {
        protected CaseInsensitiveSimpleDataCache()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
