using System.Collections.Generic;
using System.Management;
using PrineMex.Domain.SQL_Server;

namespace Ralvorix.Scanning.Wmi
{
    /// <summary>
    /// Reads the SQL Server instances of a Windows host over WMI.
    /// </summary>
    public interface IWmiSqlServerManager
    {
        List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions);
    }
}
