/*
 * Reads one scan schedule by Id from the ScanSchedule set, through a ContextManager built from the
 * inherited factory and the caller's context.
 */
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class ScanScheduleRepository : RepositoryBase<ScanSchedule>, IScanScheduleRepository
    {
        public ScanScheduleRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns null when no schedule has this Id. FirstOrDefault runs the query inside the
        /// using block, before contextManager is disposed.
        /// </summary>
        public ScanSchedule GetSchedule(int scheduleId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).FirstOrDefault(x => x.Id == scheduleId);
            }
        }
    }
}
