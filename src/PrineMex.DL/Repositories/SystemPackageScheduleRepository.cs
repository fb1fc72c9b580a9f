/*
 * Looks up the package deployment schedules a scan server should run and returns them as an
 * untyped DataTable. The single query goes through DB.Instance with the server name bound as a
 * parameter. It keeps only schedules whose status is null. A schedule with recurrency 1 drops out
 * once its latest log endtime is no longer earlier than its schedule_date, so a run logged after
 * the scheduled date removes it.
 */
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Typed repository for SystemPackageSchedule, exposed through
    /// ISystemPackageScheduleRepository.
    /// </summary>
    public class SystemPackageScheduleRepository : RepositoryBase<SystemPackageSchedule>, ISystemPackageScheduleRepository
    {
        /// <summary>
        /// The factory is only handed to the base class, since the query below uses DB.Instance.
        /// </summary>
        public SystemPackageScheduleRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        
        /// <summary>
        /// Returns deployment schedules for this scan server or for the shared group names '', 'All
        /// scanners' and '&lt; Default Group &gt;'.
        /// </summary>
        public DataTable GetDeploymentSchedulesToHandle(string scanserver)
        {
            // RepeatNumberOfDays is compared in minutes since last modification: 2 days means 2 *
            // 1440 = 2880 minutes. Rows are ordered by schedule_id.
            return DB.Instance.ExecuteDataset(@"SELECT sc.* 
    FROM system_package_schedule sc 
    LEFT JOIN (SELECT schedule_id, MAX(endtime) AS endtime FROM system_package_log GROUP BY schedule_id) log 
    ON sc.schedule_id = log.schedule_id 
    LEFT JOIN scanner s 
    ON sc.groupname = s.scan_server AND (s.customername is null OR s.customername = '')
    WHERE (sc.groupname = @scanserver OR (sc.groupname = '' OR sc.groupname = 'All scanners' OR sc.groupname = '< Default Group >')) 
    AND status is null AND (log.endtime is null OR sc.recurrency <> 1 OR (sc.recurrency = 1 AND log.endtime < sc.schedule_date))
	
	AND (CASE WHEN RepeatNumberOfDays IS NOT NULL AND CAST(DATEDIFF(minute, sc.last_modification_date, GETUTCDATE()) as NUMERIC)
		< (ISNULL(RepeatNumberOfDays, 0)*1440)
		THEN 0 ELSE 1 END) = 1
	AND (CASE WHEN LastRun IS NOT NULL AND DATEDIFF(minute, LastRun, GETUTCDATE())
		< DATEDIFF(minute, mord.LastRun, 
				CASE WHEN s.TimeZoneName IS NOT NULL THEN CAST(CONVERT(DATETIME, GETUTCDATE()) AT TIME ZONE sctz.WindowsZoneName AT TIME ZONE s.TimeZoneName AS DATETIME2)
					ELSE GETUTCDATE() END)
		THEN 0 ELSE 1 END) = 1
    ORDER BY sc.schedule_id", DB.Instance.NewDBParameter("scanserver", scanserver));
        }
    }
}
