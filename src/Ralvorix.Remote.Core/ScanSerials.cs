/*
 * Carries four settable strings, each null until assigned; nothing validates them.
 */
namespace Ralvorix.Remote.Core
{
    public class ScanSerials
    {
        public string Product { get; set; }
        public string Regkey { get; set; }
        public string SerialID { get; set; }
        public string Value { get; set; }
    }
}
