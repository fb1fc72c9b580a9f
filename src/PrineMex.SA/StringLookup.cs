namespace PrineMex.SA
{
    /// <summary>
    /// The hidden-string table of this assembly. Its data is not in the tree, so every lookup gives
    /// a marker made from the id ("_" and the id) and decodes nothing.
    /// </summary>
    internal static class StringLookup
    {
        public static string mx(int id)
        {
            return "_" + id;
        }
    }
}
