using System;

namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// Which way a table takes part in foreign keys: it references others, is referenced, or both.
    /// </summary>
    [Flags]
    public enum RefType
    {
        None = 0,
        References = 1,
        ReferencedBy = 2,
        Both = References | ReferencedBy
    }
}
