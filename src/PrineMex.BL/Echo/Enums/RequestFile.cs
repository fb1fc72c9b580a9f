/*
 * Names the files a request can fetch, and INSTALLER and CONFIG alias Installer and Config.
 */
namespace PrineMex.BL.Echo.Enums
{
    public enum RequestFile
    {
        Scan,
        Summary,
        Installer,
        Config,
        ScanFile,
        INSTALLER = Installer,
        CONFIG = Config
    }
}
