/*
 * Contract for collecting performance counters from four sources: the local machine, a remote
 * target with a username and password, a WMI ManagementScope, or an SSH DataSource. A scan is then
 * saved through an IDbConnection.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Utilities.DataSource;
using System.Data;
using System.Management;

namespace PrineMex.IBL.PerformanceCounters
{
    public interface IPerformanceCountersManager
    {
        /// <summary>
        /// Every scan overload defaults metricsToScan to PerformanceMetrics.All.
        /// </summary>
        PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.All);
        PerformanceCountersScan Scan( string target , string username , string password ,PerformanceMetrics metricsToScan = PerformanceMetrics.All );
        PerformanceCountersScan Scan( ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.All );
        PerformanceCountersScan Scan( DataSource sshDataSource , PerformanceMetrics metricsToScan = PerformanceMetrics.All );

        void Save(PerformanceCountersScan performanceCountersScan, IDbConnection connection);
    }
}
