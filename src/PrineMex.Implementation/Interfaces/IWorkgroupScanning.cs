/*
 * A single parameterless WorkgroupScan entry point with no return value.
 */
namespace PrineMex.Interfaces
{
    public interface IWorkgroupScanning
    {
        void WorkgroupScan();

    }
}
