/*
 * Contract for awaiting first run asynchronously and for checking first-run mode synchronously.
 */
using System.Threading.Tasks;

namespace PrineMex.IBL.Helper
{
    public interface IFirstRunHelper
    {
        Task WaitForFirstRun();
        bool IsSystemInFirstRunMode();
    }
}
