/// <summary>
/// The hidden-string decoder the database caches call. The string table is not in the tree, so a string is not
/// decoded: each id gives the marker "_" + id.
/// </summary>
internal static class cw
{
    public static string apq(int id)
    {
        return "_" + id;
    }
}
