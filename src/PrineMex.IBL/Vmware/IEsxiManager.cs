/*
 * Contract for scanning an ESXi host by address and credentials, optionally with IPv4 masks, and
 * for saving it with an int result.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.IBL.Vmware
{
    public interface IEsxiManager
    {
        Esxi Scan( string username , string password, string ipAddress , List< IPv4AndMask > ipv4AndMasks = null );
        int SaveOrUpdateData(  Esxi esxi , IDbContext dbContext );
    }
}
