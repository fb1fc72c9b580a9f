/*
 * Three settable strings, each null until assigned, with no checks.
 */
namespace Ralvorix.Remote.Core
{
    public class ScanRegistry
    {
        public string Rootkey { get; set; }
        public string KeyName { get; set; }
        public string ValueName { get; set; }
    }
}
