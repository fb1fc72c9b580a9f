namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// Names the scanning parts open their database contexts under.
    /// </summary>
    public static class RalvorixStrings
    {
        public const string VmwareNamespaceString = "PrineMex.BL.Vmware";
    }
}
