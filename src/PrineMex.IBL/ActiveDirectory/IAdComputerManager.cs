/*
 * Declares one operation that records a non-Windows computer from its IP address, MAC address,
 * name and domain through a caller-supplied context, and returns an int.
 */
using EntityFramework.Toolkit;

namespace PrineMex.IBL.ActiveDirectory {
    public interface IAdComputerManager {
        int AddNonWindowsComputer(string ipAddress, string macAddress, string name, string domain, IDbContext context);
    }
}
