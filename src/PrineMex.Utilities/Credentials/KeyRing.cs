namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The credentials to try against one device, grouped by credential family.
    /// </summary>
    public class KeyRing
    {
    }
}
