/*
 * Immutable pair of two values with value equality: Equals compares both parts with the default
 * comparers, GetHashCode mixes the two hashes so equal pairs hash alike, and ToString prints both
 * values.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class Pair<TFirst, TSecond>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TFirst first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TSecond second;

    [DebuggerHidden]
    public Pair(TFirst first, TSecond second)
    {
        this.first = first;
        this.second = second;
    }

    public TFirst GetFirst()
    {
        return first;
    }

    public TSecond GetSecond()
    {
        return second;
    }

    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        // Null or a pair with other type arguments is never equal.
        if (!(obj is Pair<TFirst, TSecond> other))
            return false;

        return EqualityComparer<TFirst>.Default.Equals(first, other.first) &&
               EqualityComparer<TSecond>.Default.Equals(second, other.second);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Folds both hashes into one value, so pairs equal under Equals always get the same hash.
        return (1205100678 + EqualityComparer<TFirst>.Default.GetHashCode(first)) * -1521134295 +
               EqualityComparer<TSecond>.Default.GetHashCode(second);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        object[] localObjs = new object[2];
        localObjs[0] = first?.ToString();
        localObjs[1] = second?.ToString();
        // Doubled braces print as literal braces: first "a" and second 5 give "{ mac = a, i = 5
        // }"; a null part prints as empty.
        return string.Format(null, "{{ mac = {0}, i = {1} }}", localObjs);
    }
}
