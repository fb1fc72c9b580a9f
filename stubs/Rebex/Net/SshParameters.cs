// Stands in for Rebex.Net.SshParameters (Rebex components, paid): SSH session options.
namespace Rebex.Net
{
    public class SshParameters
    {
        /// <summary>SSH.NET offers no compression, so sessions run uncompressed whatever this says.</summary>
        public bool Compression { get; set; }
    }
}
