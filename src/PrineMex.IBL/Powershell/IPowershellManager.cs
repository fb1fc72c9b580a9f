/*
 * Contract for processing one asset, identified by a string, using credentials, a date-time
 * service and a database context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Utilities;
using System.Collections.Generic;

namespace PrineMex.IBL.Powershell
{
    public interface IPowershellManager
    {
        void Process( string assetUnique , List< SystemCredential > credentials, IDateTimeService dateTimeService , IDbContext dbContext );
    }
}
