/*
 * Contract for scanning Office 365 with a list of credentials and saving the result against a
 * target id. It also records error strings on a target and interrupts work for a named scan
 * server.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IBL.Office365
{
    public interface IOffice365Manager
    {
        Office365ScanResult ScanOffice365( List< SystemCredential > credentials );
        void Save( Office365ScanResult scanResult, int targetId, IDbContext dbContext );
        void UpdateScanningTarget( List<string> errors, int targetId );
        void Interrupt( string scanServer, IDbContextFactory dbContextFactory );
    }
}
