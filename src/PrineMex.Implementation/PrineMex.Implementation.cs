using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;
using PrineMex.Interfaces;

/// <summary>
/// Queues directory user scans for domain schedules that are due and stamps each schedule row with
/// when it ran and any error text.
/// </summary>
internal sealed class UserScanning : IUserScanning
{
	public UserScanning(IScanConfig scanConfig, IDB db, IActiveDirectory activeDirectory, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper)
	{
		this._firstRunHelper = (firstRunHelper ?? throw new ArgumentNullException("firstRunHelper"));
		this._scanConfig = (scanConfig ?? throw new ArgumentNullException("scanConfig"));
		this._db = (db ?? throw new ArgumentNullException("db"));
		this._activeDirectory = (activeDirectory ?? throw new ArgumentNullException("activeDirectory"));
		this._dateTimeService = (dateTimeService ?? throw new ArgumentNullException("dateTimeService"));
	}

	/// <summary>
	/// Being async void, an exception escaping here cannot be awaited by a caller, which is why the
	/// body catches per row and overall.
	/// </summary>
	public async void UserSchedule()
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		new ThreadExceptionHandler();
		using (IDbConnection conn = this._db.NewDbConnection(39, "UserSchedule", "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\UserScanning.cs"))
		{
			// The connection is opened before this wait, so it is held for however long the first
			// run takes.
			await this._firstRunHelper.WaitForFirstRun();
			try
			{
				try
				{
					if (this._scanConfig.LicenseCache.HasLicense)
					{
						// Rows are read from the cached table, not queried fresh, so ScanNow and
						// LastScan reflect the cache contents.
						using (IEnumerator<TsysUserScheduleCachedRow> enumerator = ((AbstractDataCache<int, TsysUserScheduleCachedRow>)this._scanConfig.TsysUserSchedule).GetData().GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								TsysUserScheduleCachedRow row = enumerator.Current;
								bool shouldCheck = false;
								try
								{
									// ScanNow forces a scan regardless of day, time or last scan,
									// and is cleared to 0 by the update below.
									if (row.ScanNow)
									{
										shouldCheck = true;
									}
									else
									{
										TsysUserScheduleCachedRow tsysUserScheduleCachedRow = row;
										DateTime databaseDateTime = this._dateTimeService.GetDatabaseDateTime();
										// A null schedule for today's weekday means no scan is
										// planned for that day.
										TimeSpan? schedule = tsysUserScheduleCachedRow.GetSchedule(databaseDateTime.DayOfWeek);
										if (schedule != null)
										{
											TimeSpan? timeSpan = schedule;
											databaseDateTime = this._dateTimeService.GetDatabaseDateTime();
											TimeSpan timeOfDay = databaseDateTime.TimeOfDay;
											// Due once the scheduled time of day has passed.
											// Example: schedule 02:00, now 03:15, last scan
											// yesterday at 02:05, so a scan runs.
											if (timeSpan.GetValueOrDefault() <= timeOfDay && timeSpan != null)
											{
												DateTime? lastScan = row.LastScan;
												if (lastScan == null)
												{
													shouldCheck = true;
												}
												else
												{
													lastScan = row.LastScan;
													databaseDateTime = this._dateTimeService.GetDatabaseDateTime();
													if (lastScan.Value.Date < databaseDateTime.Date)
													{
														shouldCheck = true;
													}
													else
													{
														lastScan = row.LastScan;
														databaseDateTime = this._dateTimeService.GetDatabaseDateTime();
														// Same day: only rescan if the last scan came before
														// today's scheduled time, so one scan per scheduled
														// slot per day.
														if (lastScan.Value.Date == databaseDateTime.Date)
														{
															lastScan = row.LastScan;
															timeSpan = schedule;
															if (timeSpan != null && lastScan.Value.TimeOfDay < timeSpan.GetValueOrDefault())
															{
																shouldCheck = true;
															}
														}
													}
												}
											}
										}
									}
									if (shouldCheck)
									{
										string ErrorText;
										// The error text from queuing is stored on the row even
										// when it is set, so failures are recorded rather than
										// thrown.
										this._activeDirectory.EnqueueScheduleUserAdsiPath(row.ScanTarget, row.NetbiosDomain, conn, out ErrorText);
										this._db.ExecuteNonQuery(conn, "update tsysuserschedule set lastscanned=" + this._scanConfig.SqlRepository.GetCurrentDateSql + ", scannow=0, ErrorText=@ErrorText where scheduleid=@scheduleid", new IDbDataParameter[]
										{
											this._db.NewDBParameter("@lastscanned", this._dateTimeService.GetDatabaseDateTime()),
											this._db.NewDBParameter("@scheduleid", row.ID),
											this._db.NewDBParameter("@ErrorText", ErrorText)
										});
										// Records the time of the latest domain user scan run as a
										// whole, after the per-row update.
										this._db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET DomainUserScanning=" + this._scanConfig.SqlRepository.GetCurrentDateSql, Array.Empty<IDbDataParameter>());
									}
								}
								catch (Exception ex)
								{
									// A failing row is logged and skipped so the remaining
									// schedules are still processed.
									Logging.Info(ex.Message + " " + ex.StackTrace, (string)null, (LogSection?)null, (string)null);
								}
							}
						}
					}
					else
					{
						Logging.LogOnce(LogSection.ScanningAD, LogLevel.Debug, "Active Directory user scanning: no license, no user path is scanned");
					}
				}
				catch (Exception ex3)
				{
					Logging.Info(ex3.Message + " " + ex3.StackTrace, (string)null, (LogSection?)null, (string)null);
				}
			}
			finally
			{
				this._db.CloseConn(conn);
			}
		}
	}

	private readonly IFirstRunHelper _firstRunHelper;

	private readonly IScanConfig _scanConfig;

	private readonly IDB _db;

	private readonly IActiveDirectory _activeDirectory;

	private readonly IDateTimeService _dateTimeService;
}
