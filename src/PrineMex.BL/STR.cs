/// <summary>
/// The hidden-string decoder the credential and cache code calls. The string table is not in the tree, so a
/// string is not decoded: each id gives the marker "_" + id.
/// </summary>
internal static class STR
{
    public static string apq(int id)
    {
        return "_" + id;
    }
}
