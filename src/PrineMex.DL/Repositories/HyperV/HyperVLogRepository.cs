/*
 * Reads and cleans up Hyper-V log rows through the repository base helpers, each method taking an
 * IDbContext that it passes on directly or wraps in a ContextManager. The lookups find the newest
 * LastChanged for a scanned host, a log by event message id, and whether a similar log already
 * exists near a given time. Cleanup by asset ids runs three passes under one outer ContextManager:
 * it hands logs for scanned hosts to RemoveAndSaveMultiple and clears source and destination host
 * references, then saves once.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.HyperV;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;

namespace PrineMex.DL.Repositories.HyperV
{
	public class HyperVLogRepository : RepositoryBase<PrineMex.Domain.HyperV.HyperVLog>, IHyperVLogRepository
	{
		private readonly IDateTimeService _dateTimeService;

		public HyperVLogRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService) : base(dbContextFactory)
		{
			_dateTimeService = dateTimeService ?? throw new System.ArgumentNullException("dateTimeService");
		}

		public DateTime? GetLastHyperVLogScanDateByHyperVHostScannedId(int hyperVHostScannedId, IDbContext context)
		{
			// Only the filter runs in the query; the rows are loaded and then sorted in memory.
			var hyperVLogs = GetDbSet(context).Where(x => x.HyperVHostScannedId == hyperVHostScannedId).ToList();
			if (hyperVLogs.Count > 0)
			{
				// The count check above keeps Single from throwing on an empty set, so a host with
				// no logs gives null.
				return hyperVLogs.OrderByDescending(x => x.LastChanged).Take(1).Single().LastChanged;
			}
			return null;
		}

		public HyperVLog GetLastHyperVLogByEventMessageId(int eventMessageId, IDbContext context)
		{
			// No ordering is applied, so the row returned is whichever the base FirstOrDefault
			// yields first.
			return FirstOrDefault(x => x.EventMessageId == eventMessageId, context);
		}

		public bool HyperVLogExists(HyperVLog hyperVLog, HyperVLog hyperVLogToCompare, IDbContext context)
		{
			// Without an NtlogMessage there is no message id to match, so the result is false.
			if (hyperVLog.NtlogMessage != null)
			{
				try
				{
					// The window is 30 seconds either side of EventTimeCreated, e.g. 12:00:00 gives
					// 11:59:30 to 12:00:30.
					var earliestTimeCreated = hyperVLog.EventTimeCreated.AddSeconds(-30);
					var latestTimeCreated = hyperVLog.EventTimeCreated.AddSeconds(30);

					// The event id comes from the second argument and the message id from the
					// first argument's NtlogMessage. Any exception from the query is swallowed and
					// treated as no match.
					return Any(x =>
						x.EventTimeCreated >= earliestTimeCreated &&
						x.EventTimeCreated <= latestTimeCreated &&
						x.EventId == hyperVLogToCompare.EventId &&
						x.EventMessageId == hyperVLog.NtlogMessage.Id,
						context);
				}
				catch (Exception)
				{
					// Do nothing
				}
			}
			return false;
		}

		public void RemoveAndCleanupHyperVLogByAssetIds(List<int> assetIds, IDbContext context)
		{
			// All three passes share cm.Context, and the final SaveChanges runs only after every
			// pass has finished.
			using (ContextManager cm = new ContextManager(DbContextFactory, context))
			{
				RemoveLogsForScannedHost(assetIds, cm.Context);
				RemoveLogsWithSourceId(assetIds, cm.Context);
				RemoveLogsWithDestinationId(assetIds, cm.Context);
				cm.SaveChanges();
			}
		}

		private void RemoveLogsWithDestinationId(List<int> assetIds, IDbContext context)
		{
			using (ContextManager cm = new ContextManager(DbContextFactory, context))
			{
				// An empty assetIds list matches no rows. Each matching row is saved separately by
				// UpdateAndSave.
				var hyperVLogs = GetDbSet(cm.Context).Where(i => assetIds.Any(x => i.HyperVHostDestinationId == x)).ToList();
				foreach (var hyperVLog in hyperVLogs)
				{
					hyperVLog.HyperVHostDestinationId = null;
					UpdateAndSave(hyperVLog, cm.Context);
				}
			}
		}

		private void RemoveLogsWithSourceId(List<int> assetIds, IDbContext context)
		{
			using (ContextManager cm = new ContextManager(DbContextFactory, context))
			{
				var hyperVLogs = GetDbSet(cm.Context).Where(i => assetIds.Any(x => i.HyperVHostSourceId == x)).ToList();
				foreach (var hyperVLog in hyperVLogs)
				{
					hyperVLog.HyperVHostSourceId = null;
					UpdateAndSave(hyperVLog, cm.Context);
				}
			}
		}

		private void RemoveLogsForScannedHost(List<int> assetIds, IDbContext context)
		{
			using (ContextManager cm = new ContextManager(DbContextFactory, context))
			{
				var hyperVLogs = GetDbSet(cm.Context).Where(i => assetIds.Any(x => i.HyperVHostScannedId == x)).ToList();
				RemoveAndSaveMultiple(hyperVLogs, cm.Context);
			}
		}

		public void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
		{
			using (var cm = new ContextManager(DbContextFactory, context))
			{
				// Every log linked to the guest has its HyperVGuestId cleared.
				var logEntries = GetDbSet(cm.Context).Where(x => x.HyperVGuestId == hyperVGuestId).ToList();
				// With no matching logs the method returns before any update.
				if (logEntries.Count == 0)
				{
					return;
				}
				foreach (var logEntry in logEntries)
				{
					logEntry.HyperVGuestId = null;
					UpdateAndSave(logEntry, cm.Context);
				}
			}
		}
	}
}
