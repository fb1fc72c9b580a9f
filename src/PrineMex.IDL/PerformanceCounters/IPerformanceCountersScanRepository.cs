/*
 * Declares data access for PerformanceCountersScan entities. One lookup goes through the entity
 * context, while the last-scan query takes a database helper and an IDbConnection instead.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using System;

namespace PrineMex.IDL.PerformanceCounters
{
    public interface IPerformanceCountersScanRepository : IRepositoryBase<PerformanceCountersScan>, ILsGenericRepository<PerformanceCountersScan>
    {
        PerformanceCountersScan FindByIdWithMetrics(int id, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Returns one DateTime per int key.
        /// </summary>
        Dictionary<int, DateTime> GetLastScanDateTimes(IList<int> assetsToScan, Utilities.Data.IDB db, IDbConnection cn);
    }
}
