/*
 * Compares two types by shape and returns a distance score when they match. By-ref, pointer and
 * array types must be of the same kind, and arrays must also have the same rank; each such pair
 * then recurses into its element types. Generic types must share a generic definition and argument
 * count, and each argument pair that matches adds its own distance. Two non-generic types match
 * only when they are the same type.
 */
using System;

internal static class TypeMatcher
{
    public static bool MatchesTypeShape(Type a, Type b, out int distance)
    {
        distance = 0;
        if (a == b)
        {
            distance = 1;  // Same type!!! GIVE THIS THE BEST SCORE.
            return true;
        }
        // Reached only when the types differ, so one null type and one non-null type fail. Two
        // nulls already matched above with distance 1.
        if (a == null || b == null)
        {
            return false;
        }
        if (a.IsByRef)
        {
            if (!b.IsByRef)
            {
                return false;
            }
            return MatchesTypeShape(a.GetElementType(), b.GetElementType(), out distance);
        }
        if (b.IsByRef)
        {
            return false;
        }
        if (a.IsPointer)
        {
            if (!b.IsPointer)
            {
                return false;
            }
            return MatchesTypeShape(a.GetElementType(), b.GetElementType(), out distance);
        }
        if (b.IsPointer)
        {
            return false;   // a not a pointer
        }
        if (a.IsArray)
        {
            if (!b.IsArray)
            {
                return false;
            }
            if (a.GetArrayRank() != b.GetArrayRank())
            {
                return false;
            }
            return MatchesTypeShape(a.GetElementType(), b.GetElementType(), out distance);
        }
        if (b.IsArray)
        {
            return false;
        }
        if (a.IsGenericType != b.IsGenericType)
        {
            return false;
        }
        if (a.IsGenericType)
        {
            Type definitionA = a.IsGenericTypeDefinition ? a : a.GetGenericTypeDefinition();
            Type definitionB = b.IsGenericTypeDefinition ? b : b.GetGenericTypeDefinition();
            if (definitionA != definitionB)
            {
                return false;
            }
            Type[] aArguments = a.GetGenericArguments();
            Type[] bArguments = b.GetGenericArguments();
            if (aArguments.Length != bArguments.Length)
            {
                return false;
            }
            // An argument pair that does not match adds nothing but does not fail the match.
            // Example: Dictionary<int,string> against Dictionary<int,object> gets 1 for int, plus
            // 1 at the end, giving 2.
            for (int i = 0; i < aArguments.Length; i++)
            {
                int terminalDistance;
                if (MatchesTypeShape(aArguments[i], bArguments[i], out terminalDistance))
                {
                    distance += terminalDistance;
                }
            }
        }
        else if (a != b)
        {
            return false;
        }
        distance += 1;
        return true;
    }
}
