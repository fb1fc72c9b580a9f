namespace PrineMex.DL
{
    /// <summary>
    /// The assembly's message resources. Their texts are not in the tree, so each returns a marker
    /// made from its name.
    /// </summary>
    internal static class I18N
    {
        internal static string indale_005
        {
            get { return "_indale_005"; }
        }

        internal static string indale_006
        {
            get { return "_indale_006"; }
        }
    }
}
