namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// The protocol a web server of a device answered on.
    /// </summary>
    public enum HTTPProtocol
    {
        HTTP,
        HTTPS
    }
}
