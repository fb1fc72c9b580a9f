/*
 * Declares the WindowsComputerBaseScanningTarget repository, whose existence check takes an
 * integer scan type, unlike the Active Directory variants.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IWindowsComputerScanningTargetRepository : IScanningTargetRepository<WindowsComputerBaseScanningTarget>
    {
        bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, int scanType, EntityFramework.Toolkit.IDbContext context);
    }
}
