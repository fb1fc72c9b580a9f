/*
 * Holds one settable file name string, null until assigned, unvalidated.
 */
namespace Ralvorix.Remote.Core
{
    public class ScanFile
    {
        public string FileName { get; set; }
    }
}
