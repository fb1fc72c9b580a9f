using System;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.HyperV
{
		/// <summary>
		/// Log entries are read per scanned host and per event message id.
		/// </summary>
		public interface IHyperVLogRepository : IRepositoryBase<HyperVLog>, ILsGenericRepository<HyperVLog>
		{
				/// <summary>
				/// Returns null when no date is returned for the scanned host.
				/// </summary>
				DateTime? GetLastHyperVLogScanDateByHyperVHostScannedId(int hyperVHostScannedId, IDbContext context);
				HyperVLog GetLastHyperVLogByEventMessageId(int eventMessageId, IDbContext context);
				/// <summary>
				/// Compares two log entries using the given context.
				/// </summary>
				bool HyperVLogExists(HyperVLog hyperVLog, HyperVLog hyperVLogToCompare, IDbContext context);

				/// <summary>
				/// Cleanup used when deleting HyperVGuestScanned' their HyperVLog, usually to a issue where duplicate HyperVGuestScanned got set to deleted state
				/// and their logs where not deleted
				/// </summary>
				/// <param name="assetIds"></param>
				/// <param name="context"></param>
				void RemoveAndCleanupHyperVLogByAssetIds(List<int> assetIds, IDbContext context);
				/// <summary>
				/// Cleans up the logs of a single guest, where the method above works on a list of
				/// asset ids.
				/// </summary>
				void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context);
		}
}
