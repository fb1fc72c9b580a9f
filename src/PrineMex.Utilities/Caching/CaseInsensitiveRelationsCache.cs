using System;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// Relations keyed by text, found regardless of case.
    /// </summary>
    public abstract class CaseInsensitiveRelationsCache<TValue> : RelationsCache<string, TValue>
    {
        protected CaseInsensitiveRelationsCache()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
