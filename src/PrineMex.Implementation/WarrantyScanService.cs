/*
 * Drains a database warranty queue, sorts each asset into a batch queue or a single-lookup queue,
 * and hands the queues to background worker threads that scrape warranty data and write it back.
 * AddAssetIfNeeded puts assets into the database queue, checking manufacturer, serial, asset type
 * and the configured wait and retry days. StartScanning takes queued assets one at a time and
 * dispatches work once the database queue is empty or a queue reaches its threshold (10 single or
 * 100 batch assets). The three static dictionaries are keyed case-insensitively by asset unique
 * and are shared by every instance, while two instance flags stop a second worker of the same kind
 * from starting while one is running. The workers save detail rows, the warranty summary row,
 * custom purchase and warranty dates, and a last-scan record for each asset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using PrineMex.WarrantyScanning;
using PrineMex.WarrantyScanning.Helper;

/// <summary>
/// Queue and process warranty scanning.
/// </summary>
internal sealed class WarrantyScanService : IWarrantyScanning
{
    /// <summary>
    /// Thread safe dictionary for storing normal warranty requests.
    /// </summary>
    public static readonly ConcurrentDictionary<string, NormalWarranty> normalWarrantyRequests = new ConcurrentDictionary<string, NormalWarranty>(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Thread safe dictionary for storing the normal warranties process queue.
    /// </summary>
    private static readonly ConcurrentDictionary<string, NormalWarranty> NormalWarrantyProcessQueue = new ConcurrentDictionary<string, NormalWarranty>(StringComparer.InvariantCultureIgnoreCase);        

    /// <summary>
    /// Thread safe dictionary for the hp batch process queue.
    /// </summary>
    private static readonly ConcurrentDictionary<string, IAsset> HpBatchProcessQueue = new ConcurrentDictionary<string, IAsset>(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Warranty scraper.
    /// </summary>
    private readonly IWarrantyScraper warrantyScraper;

    /// <summary>
    /// Normal warranties process queue is processing.
    /// </summary>
    private bool normalWarrantyProcessQueueProcessing;

    /// <summary>
    /// Queue is processing.
    /// </summary>
    private bool queueProcessing;

    /// <summary>
    /// Cached proxy settings.
    /// </summary>
    private DateTime proxySettings = DateTime.MinValue;
    /// <summary>
    /// Read from the registry once in the constructor and passed unchanged to every batch lookup,
    /// so later registry changes need a new instance.
    /// </summary>
    private readonly string assetStateCode;
    /// <summary>
    /// Supplies the license check, this server's settings (warranty enable flag and proxy), wait
    /// times, credential decoding and the queue repository.
    /// </summary>
    private readonly IScanConfig scanConfig;
    private readonly IDB db;

    /// <summary>
    /// Every timestamp written or compared here comes from this service, so the wait-day checks in
    /// IsItNeeded use the same clock as the stored LastWarrantyTry and LastWarrantySuccess values.
    /// </summary>
    private readonly IDateTimeService dateTimeService;

    /// <summary>
    /// Rejects a null for every dependency, checking registryManager first, then builds the scraper
    /// from the date service and the scanner argument.
    /// </summary>
    public WarrantyScanService(IScanConfig scanConfig,IDB db ,IRegistryManager registryManager, IDateTimeService dateTimeService,IDellWarrantyScanner dellWarrantyScanner)
    {
        if (registryManager == null)
        {
            throw new ArgumentNullException("registryManager");
        }

        this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        this.db= db ?? throw new ArgumentNullException("db");
        this.dateTimeService= dateTimeService ?? throw new ArgumentNullException("dateTimeService");
       
        // Needs registryManager checked above, because this is its only use.
        this.assetStateCode = registryManager.GetAssetStateFromRegistry();
        this.warrantyScraper = new WarrantyScraper(this.dateTimeService,  dellWarrantyScanner ?? throw new ArgumentNullException("dellWarrantyScanner"));
    }

    /// <summary>
    /// Start scanning process for warrantys that need to be updated.
    /// </summary>
    public void StartScanning()
    {
        // Uses the invariant culture so that culture-sensitive formatting or parsing on this
        // thread does not depend on the machine locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // Without a license nothing is read from the queue; LogOnce keeps repeated calls from
        // writing the same message over and over.
        if (!scanConfig.LicenseCache.HasLicense)
        {
            Logging.LogOnce(LogSection.WarrantyScanning, LogLevel.Debug, "Warranty scanning: no license, no warranty is looked up");
            return;
        }

        // When warranty scanning is off for this server, the call returns without logging and
        // leaves the database queue as it is.
        if (!scanConfig.TsysAsServersCache.ThisServer.enableWarrantyScanning)
        {
            return;
        }

        // Reading from Queue
        using (var dbConnSearcher = this.db.NewDbConnection(80))
        {
            // Any exception from the read loop is caught below, logged, and the searcher
            // connection closed, so one failure ends this pass only.
            try
            {
                // Takes one asset per pass and leaves only through the return in the dispatch
                // branch or through an exception, so each StartScanning call does at most one
                // dispatch and must be called again to keep scanning.
                while (true)
                {
                    // Opened again on every pass, because the searcher connection is closed only
                    // when the loop is left.
                    this.db.OpenConn(dbConnSearcher);

                    // GetAsset deletes the queue row before returning, so an asset taken here has
                    // left the database queue even if it is skipped below; it returns null both
                    // when the queue is empty and on error, and either case leads to dispatch.
                    var asset = this.GetAsset(dbConnSearcher);
                    if (asset != null)
                    {
                        // Updating asset data if missing.
                        this.FillAssetDataPropertiesIfNeeded(asset);

                        // Checking assetcustom fields per asset type if support.
                        if (asset.AssetType == AssetTypes.Monitor && !WarrantyScraper.SupportedMonitorManufacturer(asset))
                        {
                            // Skips the threshold check for this pass; the asset has already left
                            // the database queue, so it is dropped until AddAssetIfNeeded queues
                            // it again.
                            continue;
                        }

                        // Looping all hp assets
                        if (WarrantyScraper.BatchSupportedManufacturer(asset))
                        {
                            // An asset whose unique is already queued, in any letter case, keeps
                            // its first entry.
                            if (!HpBatchProcessQueue.ContainsKey(asset.AssetUnique))
                            {
                                HpBatchProcessQueue.TryAdd(asset.AssetUnique, asset);
                            }
                        }
                        else if (!NormalWarrantyProcessQueue.ContainsKey(asset.AssetUnique))
                        {
                            // Queued with both flags false; on-demand requests merged below pass
                            // true as the first flag instead.
                            NormalWarrantyProcessQueue.TryAdd(asset.AssetUnique, new NormalWarranty(asset, false, false));
                        }
                    }

                    // Processing Warranty Queues per Threshold
                    if (asset == null || NormalWarrantyProcessQueue.Count == 10 || HpBatchProcessQueue.Count == 100)
                    {
                        // Update proxy settings when needed.
                        this.LoadProxySettings(dbConnSearcher);

                        // Copies the public request dictionary into the single queue; the ToList
                        // snapshot lets other threads add requests during the loop, and entries
                        // are not removed from normalWarrantyRequests here.
                        foreach (var kv in normalWarrantyRequests.Values.ToList())
                        {
                            if (!NormalWarrantyProcessQueue.ContainsKey(kv.Asset.AssetUnique))
                            {
                                // An asset already queued from the database keeps its existing
                                // entry and flags, because this add only happens for a missing
                                // key.
                                NormalWarrantyProcessQueue.TryAdd(kv.Asset.AssetUnique, new NormalWarranty(kv.Asset, true, false));
                            }
                        }

                        // Non HP (batch) Warranty Lookups.
                        if (NormalWarrantyProcessQueue.Any() && !this.normalWarrantyProcessQueueProcessing)
                        {
                            // Started only when the single queue has items and no single worker is
                            // marked as running; the worker sets the flag itself once it runs.
                            Thread thread = new Thread(() =>
                              {
                                  Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                                  var handler = new ThreadExceptionHandler();

                                  // Each worker opens its own connection, because the searcher
                                  // connection is closed when StartScanning returns right after
                                  // dispatch.
                                  using (var dbConn = this.db.NewDbConnection(229, "StartNormalWarrantyProcessing"))
                                  {
                                      try
                                      {
                                          // Keeps later StartScanning calls from starting a second
                                          // single worker until this one resets the flag below.
                                          this.normalWarrantyProcessQueueProcessing = true;

                                          // Single Warranty Lookups.
                                          try
                                          {
                                              // Works on a snapshot, so assets added while this
                                              // worker runs stay queued for the next dispatch.
                                              foreach (var item in NormalWarrantyProcessQueue.Values.ToList())
                                              {
                                                  // Marks when the lookup started; SaveLastScan stores
                                                  // the difference as the scan time in seconds.
                                                  var start = dateTimeService.GetDatabaseDateTime();
                                                  NormalWarranty removedItem;
                                                  try
                                                  {
                                                      // Removed before the lookup and removed again after
                                                      // it, so an entry added under the same key during
                                                      // the lookup is cleared too.
                                                      NormalWarrantyProcessQueue.TryRemove(item.Asset.AssetUnique, out removedItem);

                                                      // ForceHpe is passed as its own argument along with
                                                      // the whole item; the returned list's Count is
                                                      // logged below.
                                                      var warrantys = this.warrantyScraper.GetWarranty(item, this.scanConfig, item.ForceHpe);
                                                      Logging.LogSection(LogSection.Warranty, LogLevel.Debug, item.Asset, string.Format("{0} warranty items found.", warrantys.Count));

                                                      // Opened again just before saving, because the
                                                      // lookup above may run for a while.
                                                      this.db.OpenConn(dbConn);
                                                      // While an asset is still listed in
                                                      // normalWarrantyRequests, its results are not saved
                                                      // here and no last-scan record is written.
                                                      if (!normalWarrantyRequests.ContainsKey(item.Asset.AssetUnique))
                                                      {
                                                          this.SaveWarranty(item.Asset, warrantys, dbConn, item.ForceStartDate);
                                                      }
                                                  }
                                                  catch (WarrantyScraper.ScrapingException exc)
                                                  {
                                                      // An Incomplete exception records no error and
                                                      // writes no log; the last scan below is still saved,
                                                      // so the asset will not be seen as never tried.
                                                      if (!exc.Incomplete)
                                                      {
                                                          this.SaveWarrantyErrors(item.Asset, exc.Message);
                                                          if (exc.LogException)
                                                          {
                                                              Logging.LogSection(LogSection.Warranty, LogLevel.Error, item.Asset, exc, "Normal warranty processing, scraping exception.");
                                                          }
                                                      }
                                                  }

                                                  // Reached after a success and after a handled
                                                  // scraping exception, so the stored scan time covers
                                                  // failed lookups as well.
                                                  if (!normalWarrantyRequests.ContainsKey(item.Asset.AssetUnique))
                                                  {
                                                      this.SaveLastScan(dbConn, dateTimeService.GetDatabaseDateTime() - start, item.Asset.AssetID);
                                                  }

                                                  NormalWarrantyProcessQueue.TryRemove(item.Asset.AssetUnique, out removedItem);
                                              }
                                          }
                                          catch (Exception exc)
                                          {
                                              // Any other exception ends the whole snapshot; items
                                              // not reached are still in the dictionary and are
                                              // taken up by the next dispatch.
                                              Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Normal warranty processing.");
                                          }

                                          this.normalWarrantyProcessQueueProcessing = false;

                                          this.db.CloseConn(dbConn);
                                      }
                                      finally
                                      {
                                          dbConn?.Dispose();
                                      }
                                  }
                              })
                              {
                                  // A background thread does not keep the process alive, so a
                                  // worker can be cut off in the middle of a lookup at shutdown.
                                  IsBackground = true,
                                  Name = "NormalWarrantyProcessing"
                              };

                            thread.Start();
                        }

                        // HP Batch Warranty Lookups.
                        if (HpBatchProcessQueue.Any() && !this.queueProcessing)
                        {
                            var thread = new Thread(() =>
                              {
                                  Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                                  var handler = new ThreadExceptionHandler();
                                  using (var dbConn = this.db.NewDbConnection(288, "StartBatchWarrantyProcessing"))
                                  {

                                      // Set inside the thread, like the single worker's flag; it
                                      // is cleared only after the connection's using block ends.
                                      this.queueProcessing = true;

                                      // Add all hp assets to list.
                                      List<IAsset> hpAssets = HpBatchProcessQueue.Values.ToList();

                                      // GetWarrantyHp receives the whole snapshot plus the asset
                                      // state code and yields pairs whose Value holds the asset
                                      // and its warranties, each saved in turn.
                                      try
                                      {
                                          foreach (var kv in warrantyScraper.GetWarrantyHp(hpAssets, this.assetStateCode))
                                          {
                                              // Timing starts per returned asset, so the stored
                                              // scan time covers only the save and not the shared
                                              // batch request.
                                              var start = dateTimeService.GetDatabaseDateTime();

                                              try
                                              {
                                                  this.db.OpenConn(dbConn);
                                                  // Batch results always pass false for
                                                  // forceStartDate, so the purchase date prefers the
                                                  // ship date here.
                                                  this.SaveWarranty(kv.Value.Asset, kv.Value.Warranties, dbConn, false);
                                              }
                                              catch (WarrantyScraper.ScrapingException exc)
                                              {
                                                  // The batch path logs every complete scraping error,
                                                  // unlike the single path, which logs only when
                                                  // LogException is set.
                                                  if (!exc.Incomplete)
                                                  {
                                                      this.SaveWarrantyErrors(kv.Value.Asset, exc.Message);
                                                      Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Batch warranty scraping exception.");
                                                  }
                                              }

                                              // The asset ID is used for the last scan and the
                                              // asset unique as the queue key for removal below.
                                              this.SaveLastScan(dbConn, dateTimeService.GetDatabaseDateTime() - start, kv.Value.Asset.AssetID);

                                              // Removing from queue
                                              IAsset removed;
                                              // Assets from the snapshot that GetWarrantyHp does
                                              // not return stay in the batch queue and are sent
                                              // again on the next dispatch.
                                              HpBatchProcessQueue.TryRemove(kv.Value.Asset.AssetUnique, out removed);
                                          }
                                      }
                                      catch (WarrantyScraper.ScrapingException exc)
                                      {
                                          // HP API currently unavailable.
                                          Logging.LogSection(LogSection.Warranty, LogLevel.Debug, exc, "HP API currently unavailable. Fallback to HTML scraping.");

                                          // Walks the whole snapshot, including any assets already
                                          // saved before the exception was thrown.
                                          foreach (var asset in hpAssets.ToList())
                                          {
                                              if (!NormalWarrantyProcessQueue.ContainsKey(asset.AssetUnique))
                                              {
                                                  // Moved into the single queue but not processed by
                                                  // this thread; a later StartScanning dispatch starts
                                                  // the single worker for them.
                                                  NormalWarrantyProcessQueue.TryAdd(asset.AssetUnique, new NormalWarranty(asset, false, false));
                                                  IAsset removed;
                                                  // Only assets moved across are removed, so one
                                                  // already present in the single queue also stays in
                                                  // the batch queue.
                                                  HpBatchProcessQueue.TryRemove(asset.AssetUnique, out removed);
                                              }
                                          }

                                      }
                                      catch (Exception exc)
                                      {
                                          Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Batch warranty.");
                                      }

                                      this.db.CloseConn(dbConn);
                                  }

                                  // Cleared after the connection is disposed, so a new batch
                                  // worker cannot start while this one still holds its connection.
                                  this.queueProcessing = false;
                              })
                              {
                                  IsBackground = true,
                                  Name = "BatchWarrantyProcessing"
                              };

                            thread.Start();
                        }

                        // Closes the searcher connection, which the workers do not use, before the
                        // single return of the loop.
                        this.db.CloseConn(dbConnSearcher);
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs and closes the connection; nothing is dispatched on this path.
                Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Start warranty scanning.");
                this.db.CloseConn(dbConnSearcher);
            }
        }
    }

    /// <summary>
    /// Load new proxy settings when needed.
    /// </summary>
    /// <param name="dbConnection">DB connection.</param>
    private void LoadProxySettings(IDbConnection dbConnection)
    {
        // Update proxy settings when needed.
        try
        {
            // Opened here and always closed in the finally block, so the caller's connection is
            // closed once this method returns.
            this.db.OpenConn(dbConnection);

            // Reloading proxy settings when needed.
            var serverSettingsDate =
                (DateTime)this.db.ExecuteScalar(dbConnection, "SELECT proxy FROM tsysUpdate");
            // The cached timestamp starts at DateTime.MinValue, so the first call applies the
            // settings; later calls change the proxy only when tsysUpdate.proxy is newer than the
            // value last applied.
            if (serverSettingsDate <= this.proxySettings)
            {
                return;
            }

            // Proxy settings come from this server's cached configuration, not from the row just
            // read, which serves only as a change marker.
            var thisServer = scanConfig.TsysAsServersCache.ThisServer;
            if (thisServer.EnableProxy)
            {
                Logging.LogSection(LogSection.Warranty, LogLevel.Debug, "Using proxy to scan warranty.");
                var proxyServer = thisServer.ProxyName;
                var proxyPort = thisServer.ProxyPort;
                // The configured timeout is in seconds and the scraper takes milliseconds, so a
                // value of 30 becomes 30000.
                var proxyTimeout = thisServer.ProxyTimeout * 1000;

                if (thisServer.EnableProxyAuth)
                {
                    Logging.LogSection(LogSection.Warranty, LogLevel.Debug, "Proxy authorization enabled.");
                    string decryptedProxyPass;
                    try
                    {
                        // The stored password is decoded with its key hash; any failure is logged
                        // and the proxy is still set, with a null password.
                        decryptedProxyPass =
                            scanConfig.CredentialEncryption.DecodePassword(thisServer.ProxyPassword, thisServer.ProxyPasswordEncryptionKeyHash);
                    }
                    catch (Exception exc)
                    {
                        Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Could not decode proxy credentials.");
                        decryptedProxyPass = null;
                    }

                    // Login and domain are passed even when the password could not be decoded.
                    this.warrantyScraper.SetProxy(proxyServer, proxyPort, proxyTimeout, thisServer.ProxyLogin, decryptedProxyPass, thisServer.ProxyDomain);
                }
                else
                {
                    Logging.LogSection(LogSection.Warranty, LogLevel.Debug, "Proxy authorization disabled.");
                    this.warrantyScraper.SetProxy(proxyServer, proxyPort, proxyTimeout, null, null, null);
                }
            }
            else
            {
                // Without a proxy the scraper gets a null server, port 0 and a 100000 ms timeout.
                this.warrantyScraper.SetProxy(null, 0, 100000, null, null, null);
            }

            // Stored only after SetProxy succeeds, so a failure anywhere above leaves the cache
            // unchanged and the next call tries again.
            this.proxySettings = serverSettingsDate;
        }
        catch (Exception exc)
        {
            // Errors are logged and swallowed, so scanning goes on with whichever proxy settings
            // were applied last.
            Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Warranty update scraper.");
        }
        finally
        {
            this.db.CloseConn(dbConnection);
        }
    }

    /// <summary>
    /// Saving warranty errors to warranty table.
    /// </summary>
    /// <param name="asset">
    /// Warranty asset.
    /// </param>
    /// <param name="error">
    /// Error.
    /// </param>
    private void SaveWarrantyErrors(IAsset asset, string error)
    {
        // Runs without the caller's connection, so it can be called from either worker after a
        // scraping error or a save failure.
        try
        {

            // Create warranty row if not exists.
            this.db.ExecuteNonQuery("INSERT INTO tblWarranty (AssetID) select AssetID from tblAssets where AssetID = @AssetID and AssetID not in (select AssetID from tblWarranty)",
                                this.db.NewDBParameter("@AssetID", asset.AssetID));

            // Update warranty errors.
            this.db.ExecuteNonQuery("UPDATE tblWarranty set LastWarrantyTry=@LastWarrantyTry, Error=@Error where AssetID = @AssetID",
                                this.db.NewDBParameter("@LastWarrantyTry", dateTimeService.GetDatabaseDateTime()),
                                this.db.NewDBParameter("@Error", error),
                                this.db.NewDBParameter("@AssetID", asset.AssetIdNumeric));
        }
        catch (Exception)
        {
            // Failures are logged but not rethrown, so the worker goes on with the next asset.
            Logging.LogSection(LogSection.Warranty, LogLevel.Error, "Saving warranty errors.");
        }
    }

    /// <summary>
    /// Save warranties.
    /// </summary>
    /// <param name="asset">
    /// Warranty asset.
    /// </param>
    /// <param name="warrantys">
    /// Warranties.
    /// </param>
    /// <param name="dbConnection">
    /// DB connection.
    /// </param>
    private void SaveWarranty(IAsset asset, IEnumerable<Warranty> warrantys, IDbConnection dbConnection, bool forceStartDate)
    {
        // Any failure in reading or writing is caught at the end, logged, and recorded as a
        // warranty error for the asset.
        try
        {

            // Create warranty row if not exists.
            int warrantyId = PrineMex.Utilities.Utils.FixDbNullInt(this.db.ExecuteScalar(dbConnection, "select WarrantyId from tblWarranty where AssetID=@AssetID",
                                this.db.NewDBParameter("@AssetID", asset.AssetID)));
            // A missing warranty row comes back as 0, which leads to the insert below;
            // ExecuteInsert returns the new row's id through warrantyId.
            if (warrantyId == 0)
            {
                this.db.ExecuteInsert("INSERT INTO tblWarranty (AssetId ,LastWarrantyTry) VALUES (@AssetID, @LastWarrantyTry)", out warrantyId, this.db.NewDBParameter("@LastWarrantyTry", dateTimeService.GetDatabaseDateTime()), this.db.NewDBParameter("@AssetID", asset.AssetID));
            }

            // Prefill the values with the ones we found in the data table
            DateTime? shipDate = null;
            // Set only when a warranty supplies a value, so the summary update below leaves
            // existing columns alone otherwise.
            string purchaseCountry = null;

            // Keeping track of earliest and latest warranty found
            DateTime? latestWarrantyDate = null;
            DateTime? earliestWarrantyDate = null;

            // Insert new data
            using (var tblwarrantydetailsall = new DataTable())
            {
                // Loads every existing detail row for the asset so that new and existing rows can
                // be merged before one write.
                using (var da = this.db.NewDbDataAdapter())
                {
                    da.SelectCommand = this.db.NewDbCommand(
                        "select * from tblWarrantyDetails where WarrantyId in ( select WarrantyId from tblWarranty where AssetId=@AssetId)", dbConnection);
                    da.SelectCommand.Parameters.Add(this.db.NewDBParameter("@AssetId", asset.AssetID));
                    da.Fill(tblwarrantydetailsall);

                    // Clone copies the schema only, giving an empty table with the same columns
                    // for the rows found in this scan.
                    using (DataTable newRows = tblwarrantydetailsall.Clone())
                    {
                        newRows.Clear();

                        // Each warranty updates the earliest start and latest end dates; for two
                        // warranties starting one and three years ago and ending one and three
                        // years from now, earliest is three years ago and latest is three years
                        // from now.
                        foreach (Warranty warranty in warrantys)
                        {
                            // Keep track of earliest and latest warranty found
                            if (!latestWarrantyDate.HasValue || latestWarrantyDate < warranty.WarrantyEndDate)
                            {
                                latestWarrantyDate = warranty.WarrantyEndDate;
                            }

                            if (!earliestWarrantyDate.HasValue || earliestWarrantyDate > warranty.WarrantyStartDate)
                            {
                                earliestWarrantyDate = warranty.WarrantyStartDate;
                            }

                            // We only save one ship date
                            if (warranty.ShipDate.HasValue)
                            {
                                // Each later warranty with a ship date overwrites the earlier one,
                                // so the last in enumeration order is kept.
                                shipDate = warranty.ShipDate;
                            }

                            // Saving purchaseCountry when present.
                            if (!string.IsNullOrWhiteSpace(warranty.PurchaseCountry))
                            {
                                // Same as the ship date: the last non-blank purchase country wins.
                                purchaseCountry = warranty.PurchaseCountry;
                            }

                            // Duplicates are checked only against rows added in this scan, by end
                            // date and service type; existing database rows are handled by
                            // MergeRows.
                            bool found = false;
                            foreach (DataRow existingRow in newRows.Rows)
                            {
                                if (Utils.FixDbNullNullableDateTime(existingRow["WarrantyEndDate"]) ==
                                    (warranty.WarrantyEndDate) &&
                                    Utils.FixDbNull<string>(existingRow["ServiceType"]) == warranty.ServiceType)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                DataRow row = newRows.NewRow();

                                // The warranty supplies its values keyed by column, using the
                                // columns of the loaded table.
                                foreach (var kv in warranty.GetValuesForDataTable(newRows.Columns))
                                {
                                    row[kv.Key] = kv.Value;
                                }

                                // Set after the warranty values so every new row points at this
                                // asset's warranty row.
                                row["WarrantyId"] = warrantyId;
                                newRows.Rows.Add(row);
                            }
                        }

                        // Merges the rows found in this scan into the loaded table before the
                        // adapter writes the changes.
                        AssetDataWriter.MergeRows(tblwarrantydetailsall, newRows, "tblWarrantyDetails", null);
                    }

                    // Saving new rows.
                    TableUpdater.UpdateTable(da, "tblwarrantydetails", tblwarrantydetailsall, dbConnection);
                }

                // Update warrantytable
                string queryString = @"update tblwarranty set LastWarrantyTry=@LastWarrantyTry, LastWarrantySuccess=@LastWarrantySuccess, Error=NULL ";

                // Try and success times are taken in two separate calls to the date service.
                var queryParameters = new List<IDbDataParameter>
                                          {
                                              this.db.NewDBParameter("@LastWarrantyTry", dateTimeService.GetDatabaseDateTime()),
                                              this.db.NewDBParameter("@LastWarrantySuccess", dateTimeService.GetDatabaseDateTime()),
                                              this.db.NewDBParameter("@AssetId", asset.AssetID)
                                          };

                // A null ship date leaves the stored shipDate as it is instead of clearing it.
                if (shipDate != null)
                {
                    queryString += ", shipDate=@shipDate ";
                    queryParameters.Add(this.db.NewDBParameter("@shipDate", shipDate.Value));
                }

                if (!string.IsNullOrWhiteSpace(purchaseCountry))
                {
                    queryString += ", purchaseCountry=@purchaseCountry ";
                    queryParameters.Add(this.db.NewDBParameter("@purchaseCountry", purchaseCountry));
                }

                // The WHERE clause is added last, after any optional SET parts.
                queryString += "where AssetId=@AssetId";

                // Also clears Error, so a success replaces an error recorded by an earlier failed
                // try.
                this.db.ExecuteNonQuery(dbConnection, queryString, queryParameters.ToArray());

                // Updating custom fields warranty and purchase date if not locked.
                using (var dt = new DataTable())
                {
                    using (var dataAdapter = this.db.NewDbDataAdapter())
                    {
                        dataAdapter.SelectCommand =
                            this.db.NewDbCommand("select * from tblAssetCustom where AssetID = @assetId", dbConnection);
                        dataAdapter.SelectCommand.Parameters.Add(this.db.NewDBParameter("@assetId", asset.AssetID));

                        // Expects one custom row for the asset; with no row, Rows[0] throws and
                        // the outer catch records "Database error".
                        dataAdapter.Fill(dt);
                        bool shouldUpdate = false;

                        // Update purchase date
                        if ((dt.Rows[0]["PurchaseDateLock"] is DBNull) ||
                            !Convert.ToBoolean(dt.Rows[0]["PurchaseDateLock"]))
                        {
                            // The ship date is preferred, then the earliest warranty start; with
                            // neither, the purchase date is left alone.
                            var validDateToUse = shipDate ?? earliestWarrantyDate;
                            if (validDateToUse != null)
                            {
                                // When the start date is forced, the earliest warranty start date is used as purchase date.
                                if (forceStartDate)
                                {
                                    // With a ship date one year ago and an earliest start two
                                    // years ago, this branch writes the start date, two years ago,
                                    // while the normal branch writes the ship date.
                                    dt.Rows[0]["PurchaseDate"] = earliestWarrantyDate.Value;
                                }
                                else
                                {
                                    dt.Rows[0]["PurchaseDate"] = shipDate ?? earliestWarrantyDate.Value;
                                }

                                shouldUpdate = true;
                            }
                        }

                        // Update warranty date
                        if ((dt.Rows[0]["WarrantydateLock"] is DBNull) ||
                            !Convert.ToBoolean(dt.Rows[0]["WarrantydateLock"]))
                        {
                            if (latestWarrantyDate != null)
                            {
                                // The warranty date becomes the latest end date found; a lock that
                                // is set, or no warranties, leaves it unchanged.
                                dt.Rows[0]["Warrantydate"] = latestWarrantyDate.Value;
                                shouldUpdate = true;
                            }
                        }

                        if (shouldUpdate)
                        {
                            // Written only when at least one unlocked date changed, which saves a
                            // round trip when both are locked.
                            TableUpdater.UpdateTable(dataAdapter, "warranty_tblAssetCustom", dt, dbConnection);
                        }
                    }
                }
            }
        }
        catch (Exception exc)
        {
            Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Saving warranties.");
            // Overwrites the Error column with a generic text; the exception details go only to
            // the log.
            this.SaveWarrantyErrors(asset, "Database error");
        }
    }

    /// <summary>
    /// Fill missing asset properties from the database.
    /// </summary>
    /// <param name="item">
    /// Warranty asset.
    /// </param>
    private void FillAssetDataPropertiesIfNeeded(IAsset item)
    {
        // Any failure, such as the query returning no row, is swallowed and leaves the asset
        // partly filled.
        try
        {
            // Only fill needed columns.
            var hasName = !string.IsNullOrWhiteSpace(item.AssetName);
            var hasManufacturer = !string.IsNullOrWhiteSpace(item.Manufacturer);
            var hasSerial = !string.IsNullOrWhiteSpace(item.SerialNumber);
            var hasModel = !string.IsNullOrWhiteSpace(item.Model);
            var hasUnique = !string.IsNullOrWhiteSpace(item.AssetUnique);
            var hasSystemSku = !string.IsNullOrWhiteSpace(item.SystemSKU);

            // If any one value is blank, all of them are reloaded from the database, overwriting
            // values that were already set.
            if (!hasName || !hasManufacturer || !hasSerial || !hasModel || !hasUnique || !hasSystemSku)
            {
                using (var assetData = this.db.ExecuteDataset($@"SELECT a.AssetName, c.Manufacturer, c.Model, c.Serialnumber, a.assetunique, a.assetType, c.SystemSKU, s.Model ComputersystemModel
                            FROM tblAssetCustom c 
                              JOIN tblAssets a ON c.assetid = a.assetid 
                              LEFT join tblComputersystem s ON s.assetid = a.assetid
                            WHERE a.AssetID=@AssetID", this.db.NewDBParameter("@AssetID", item.AssetIdNumeric)))
                {
                    item.AssetName = assetData.Rows[0]["AssetName"].ToString();
                    item.Manufacturer = assetData.Rows[0]["Manufacturer"].ToString();
                    item.SerialNumber = assetData.Rows[0]["SerialNumber"].ToString();
                    item.Model = assetData.Rows[0]["Model"].ToString();
                    item.AssetUnique = assetData.Rows[0]["assetunique"].ToString();
                    // The raw column value is cast straight to the enum, so asset type is always
                    // replaced when this query runs.
                    item.AssetType = (AssetTypes)assetData.Rows[0]["assetType"];
                    item.SystemSKU = assetData.Rows[0]["SystemSKU"].ToString();

                    var computerSystemModel = assetData.Rows[0]["ComputersystemModel"].ToString();

                    // For manufacturers whose lowercased name contains one specific string, the
                    // model is taken from the computer-system row when that row has one.
                    if (string.IsNullOrWhiteSpace(item.Manufacturer) == false && string.IsNullOrWhiteSpace(computerSystemModel) == false && item.Manufacturer.ToLowerInvariant().Contains("lenovo"))
                    {
                        item.Model = computerSystemModel;
                    }
                }
            }
        }
        catch
        {
            // Not needed.
        }
    }

    /// <summary>
    /// Adding asset to warranty scan queue if needed.
    /// </summary>
    /// <param name="asset">
    /// AssetIdNumeric of asset.
    /// </param>
    public void AddAssetIfNeeded(IAsset asset, IDbConnection dbConnection)
    {
        // A null asset is ignored without logging.
        if (asset == null)
        {
            return;
        }

        // Fills blank properties first, because the checks below read manufacturer, serial, type
        // and unique.
        this.FillAssetDataPropertiesIfNeeded(asset);

        // Only assets that pass every check reach the database queue; StartScanning reads them
        // from there later.
        if (this.IsItNeeded(asset, dbConnection))
        {
            this.AddToDb(asset, dbConnection);
        }
    }

    /// <summary>
    ///  Check if warranty needs an update.
    /// </summary>
    /// <param name="ass">
    /// Asset warranty.
    /// </param>
    /// <param name="dbConnection">
    /// The db Connection.
    /// </param>
    /// <returns>
    /// True if needed.
    /// </returns>
    private bool IsItNeeded(IAsset ass, IDbConnection dbConnection)
    {
        try
        {
            // Unsupported or blank manufacturers are never queued.
            if (string.IsNullOrWhiteSpace(ass.Manufacturer) || !WarrantyScraper.SupportedManufacturer(ass))
            {
                return false;
            }

            // Blank serials, and serials starting with one virtual-platform prefix in any letter
            // case, are never queued.
            if (string.IsNullOrWhiteSpace(ass.SerialNumber) || ass.SerialNumber.StartsWith("vmware", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // Check for monitors.
            if (ass.AssetType == AssetTypes.Monitor && !WarrantyScraper.SupportedMonitorManufacturer(ass))
            {
                return false;
            }

            // When either wait-time entry is missing, both are reloaded from the configuration.
            if (!ass.TblWaitTime.ContainsKey("warranty") || !ass.TblWaitTime.ContainsKey("warrantyretry"))
            {
                ass.TblWaitTime["warranty"] = scanConfig.TsysWaitTime.GetData(69);
                ass.TblWaitTime["warrantyretry"] = scanConfig.TsysWaitTime.GetData(70);
            }

            DataRow existingWarranty;

            // Check if warranty db row exists.
            using (var dt = this.db.ExecuteDataset(dbConnection, "SELECT LastWarrantyTry, LastWarrantySuccess, ForceUpdate, case when exists (select 1 from tblWarranty where AssetId=@AssetId) then 0 else 1 end as firstScan FROM tblWarranty where AssetId=@AssetId", this.db.NewDBParameter("@AssetId", ass.AssetID)))
            {
                // Both values are in days and are read before the row check.
                var warrantyWaitDays = ass.TblWaitTime["warranty"].WaitDays;
                var warrantyRetryWaitDays = ass.TblWaitTime["warrantyretry"].WaitDays;
                // A negative warranty wait turns warranty lookups off for the asset.
                if (warrantyWaitDays < 0)
                {
                    return false;
                }

                // If not found or never scanned before.
                if (dt.Rows.Count == 0)
                {
                    // No warranty row yet means the asset has never been scanned, so it is always
                    // queued.
                    return true;
                }

                // The query's firstScan column and ForceUpdate are checked next; either one queues
                // the asset at once.
                existingWarranty = dt.Rows[0];

                // Check if asset is first scan or forceupdate is true.
                if ((int)existingWarranty["firstScan"] > 0 || (bool)existingWarranty["ForceUpdate"])
                {
                    return true;
                }

                // New items are always processed.
                if (warrantyWaitDays == 0)
                {
                    // A wait of zero days queues the asset on every call.
                    return true;
                }

                // Check last succesfull scan.
                if (existingWarranty["LastWarrantySuccess"] is DBNull == false)
                {
                    // Queued once the last success is at least the wait days old; with a 7-day
                    // wait, a success 8 days ago queues it and one 6 days ago does not.
                    if ((DateTime)existingWarranty["LastWarrantySuccess"] <= this.dateTimeService.GetDatabaseDateTime().AddDays(Convert.ToDouble(-warrantyWaitDays)))
                    {
                        return true;
                    }
                }

                // First scan.
                if (existingWarranty["LastWarrantyTry"] is DBNull)
                {
                    // A row with no try time yet counts as never tried.
                    return true;
                }

                // No successfull scan. Check for retry update.
                if (existingWarranty["LastWarrantySuccess"] is DBNull || ((DateTime)existingWarranty["LastWarrantySuccess"]) < ((DateTime)existingWarranty["LastWarrantyTry"]))
                {
                    // Zero = no retry.
                    if (warrantyRetryWaitDays == 0)
                    {
                        // A retry wait of zero retries a failed lookup on every call.
                        return true;
                    }

                    // A failed lookup is retried once the last try is at least the retry days old;
                    // with 2 retry days, a try 3 days ago queues it.
                    if ((DateTime)existingWarranty["LastWarrantyTry"] <= this.dateTimeService.GetDatabaseDateTime().AddDays(Convert.ToDouble(-warrantyRetryWaitDays)))
                    {
                        return true;
                    }
                }
            }
        }
        catch (Exception exc)
        {
            Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Warranty check needs.");
            // Errors count as "not needed", so a failing check never queues the asset.
            return false;
        }

        // Reached when a recent success or a recent failed try is still inside its wait window.
        return false;
    }

    /// <summary>
    /// Save asset to warranty queue.
    /// </summary>
    /// <param name="ass">
    /// Warranty asset.
    /// </param>
    /// <param name="dbConnection">
    /// The DB connection.
    /// </param>
    private void AddToDb(IAsset ass, IDbConnection dbConnection)
    {
        // Inserts only when the asset exists in tblassets and is not queued yet, so repeat calls
        // do not add a second row.
        try
        {
            // Move to queue
            this.db.ExecuteNonQuery(dbConnection,
                              "INSERT INTO TsysWarrantyQueue (AssetId) SELECT AssetId FROM tblassets WHERE AssetId=@assetid and NOT EXISTS (SELECT 1 FROM TsysWarrantyQueue WHERE AssetId=@assetid)",
                              this.db.NewDBParameter("@assetid", ass.AssetIdNumeric));
        }
        catch (Exception)
        {

            // Just try when other process already added asset.
        }
    }

    /// <summary>
    /// Get next asset that needs to be processed from warranty queue.
    /// </summary>
    /// <param name="dbConnection">
    /// The db Connection.
    /// </param>
    /// <returns>
    /// The <see cref="Asset"/>.
    /// </returns>
    private Asset GetAsset(IDbConnection dbConnection)
    {
        try
        {
            // Opens the connection itself, so the caller need not have opened it.
            this.db.OpenConn(dbConnection);

            // The repository picks which queued asset comes next; null means the queue is empty.
            var assetWarranty = scanConfig.SqlRepository.GetFirstTsysWarranty(this.db, dbConnection);

            if (assetWarranty == null)
            {
                // Returns before the delete, so an empty queue changes nothing.
                return null;
            }

            // Remove from queue.
            this.db.ExecuteNonQuery(dbConnection, "delete from TsysWarrantyQueue where assetId = @assetId", this.db.NewDBParameter("@assetId", assetWarranty.ToString()));

            // Only the ID and scan method are set; StartScanning fills the rest through
            // FillAssetDataPropertiesIfNeeded.
            return new Asset
            {
                AssetID = assetWarranty.ToString(),
                ScanMethod = ScanMethod.Connect,
                ScanMethodDescription = "Warranty"
            };
        }
        catch (Exception)
        {
            // Any error is treated as an empty queue, which makes StartScanning dispatch and
            // return.
            return null;
        }
    }

    /// <summary>
    /// Save the scantime of last scanned asset.
    /// </summary>
    /// <param name="dbConnection">
    /// The db Connection.
    /// </param>
    /// <param name="scanTime">
    /// The scan Time.
    /// </param>
    /// <param name="assetId">
    /// The asset Id.
    /// </param>
    private void SaveLastScan(IDbConnection dbConnection, TimeSpan scanTime, string assetId)
    {
        try
        {
            // Opens the connection itself, because callers may have had it closed by
            // LoadProxySettings or between steps.
            this.db.OpenConn(dbConnection);

            // Updates an existing last-scan row for this asset and code, or inserts one, so each
            // asset keeps a single row per code.
            var cmdStr = (int)this.db.ExecuteScalar(dbConnection, "select COUNT(1) from TsysLastscan s where s.AssetID =@AssetId and CFGCode = @cfgcode", this.db.NewDBParameter("@AssetId", assetId), this.db.NewDBParameter("@cfgcode", 69)) > 0
                          ? "UPDATE TsysLastscan SET lasttime=@lasttime,scantime=@scantime WHERE AssetID=@AssetID AND CFGcode=@cfgcode"
                          : "INSERT INTO TsysLastscan (AssetID, CFGcode, lasttime, Scantime) VALUES (@AssetID, @cfgcode, @lasttime, @scantime)";

            // Scan time is stored in seconds, so a lookup of 2500 ms is saved as 2.5.
            this.db.ExecuteNonQuery(dbConnection, cmdStr, this.db.NewDBParameter("@lasttime", dateTimeService.GetDatabaseDateTime()), this.db.NewDBParameter("@AssetID", assetId), this.db.NewDBParameter("@cfgcode", 69), this.db.NewDBParameter("@scantime", scanTime.TotalSeconds));
        }
        catch (Exception exc)
        {
            // Failures are logged and swallowed, so a missing last-scan record never stops the
            // worker loop.
            Logging.LogSection(LogSection.Warranty, LogLevel.Error, exc, "Warranty last scanned.");
        }
    }
}
