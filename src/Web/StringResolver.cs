/// <summary>
/// Stands for the decoder of PageMigrator's hidden strings, whose data is not in the tree: each
/// call returns a marker made from the string's id and decodes nothing.
/// </summary>
internal static class StringResolver
{
    internal static string qm(int id)
    {
        return "_" + id;
    }
}
