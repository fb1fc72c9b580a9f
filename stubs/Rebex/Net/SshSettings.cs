// Stands in for the Settings object of Rebex.Net.Ssh (Rebex components, paid).
namespace Rebex.Net
{
    public class SshSettings
    {
        public SshParameters SshParameters { get; } = new SshParameters();
    }
}
