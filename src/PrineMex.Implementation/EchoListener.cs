/*
 * Runs an HTTPS listener for the scanning service and routes each request by its lowercased path.
 * The root and cache paths return HTML status pages, the push path takes a gzip-compressed scan
 * upload and queues it, the agent path answers agent protocol actions through the echo manager,
 * and the config path streams the zipped configuration. Run attaches HandleHttpsEvent to the
 * server's ProcessRequest event and blocks until the cancellation token fires. Uploads move
 * through ParseScan, Copy, DecryptData and ReadFullStream into the shared push wait queue, while
 * the status page reads several shared queues and thread lists under their own locks.
 */
using EntityFramework.Toolkit;
using PrineMex.BaseClasses;
using PrineMex.Queue;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.BL.Echo.Comm;
using PrineMex.BL.Echo.Exceptions;
using PrineMex.BL.HTTP;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Zipping;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using RequestAction = PrineMex.BL.Echo.Enums.RequestAction;
using RequestFile = PrineMex.BL.Echo.Enums.RequestFile;
using RequestParam = PrineMex.BL.Echo.Enums.RequestParam;

/// <summary>
/// Implements IScanParser. Every dependency is injected; the only mutable instance state is
/// isFallback, which Run sets once.
/// </summary>
internal sealed class EchoListener : IScanParser
{
    /// <summary>
    /// Copied from the server in Run. When true, plain HTTP requests are served; when false,
    /// requests without TLS are dropped with an empty response.
    /// </summary>
    private bool isFallback;

    private readonly IScanConfig scanConfig;

    private readonly IEchoManager echoManager;

    private readonly IComputerWaitQueue computerWaitQueue;

    private readonly IIpWaitQueue ipWaitQueue;

    private readonly IThreadListManager threadListManager;

    private readonly IPushWaitQueueManager pushWaitQueueManager;

    private readonly IDB db;

    public EchoListener(IScanConfig scanConfig, IEchoManager echoManager, IComputerWaitQueue computerWaitQueue, IIpWaitQueue ipWaitQueue, IThreadListManager threadListManager, IPushWaitQueueManager pushWaitQueueManager, IDB db)
    {
        // Each dependency is required, and a null argument throws ArgumentNullException naming
        // that parameter, so a listener is never built with a missing collaborator.
        this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        this.echoManager = echoManager ?? throw new ArgumentNullException("echoManager");
        this.computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException("computerWaitQueue");
        this.ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException("ipWaitQueue");
        this.threadListManager = threadListManager ?? throw new ArgumentNullException("threadListManager");
        this.pushWaitQueueManager = pushWaitQueueManager ?? throw new ArgumentNullException("pushWaitQueueManager");
        this.db = db ?? throw new ArgumentNullException("db");
    }

    /// <summary>
    /// Blocks the calling thread for the whole life of the listener. It returns only after
    /// cancellation or a startup failure, and failures are logged rather than rethrown.
    /// </summary>
    public void Run(CancellationToken token)
    {
        try
        {
            // Sets invariant formatting only for the thread that runs Run.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            using HttpsServer httpsServer = new HttpsServer(scanConfig, scanConfig.ListenPort, 10);
            // The server is disposed by the using declaration when the try block ends, which is
            // after the handler has been detached.
            httpsServer.Start();
            // Read before the handler is attached, so the first request handled already sees the
            // final fallback flag.
            isFallback = httpsServer.IsFallback;
            // Handlers run on whatever thread the server raises ProcessRequest from, not
            // necessarily this one.
            httpsServer.ProcessRequest += HandleHttpsEvent;
            // The thread sleeps on the token's wait handle without polling until cancellation is
            // signalled.
            token.WaitHandle.WaitOne();
            // Detached before disposal so that no further requests reach this instance while the
            // server shuts down.
            httpsServer.ProcessRequest -= HandleHttpsEvent;
        }
        catch (PlatformNotSupportedException ex)
        {
            // The platform exception is caught first so it can be logged with a hint about the
            // HTTP service. Any other error gets a generic log line. In both cases Run returns
            // normally.
            Logging.Info(ex, "Could not start listener, make sure the HTTP service is running.");
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "Error during do listen");
        }
    }

    /// <summary>
    /// Every path through the try, including the early returns for no license and for a non-secure
    /// connection, ends in the finally block that closes the response. Errors are logged with the
    /// client host address and replaced by HandleRequestError.
    /// </summary>
    private void HandleHttpsEvent(HttpListenerContext ctx)
    {
        if (ctx == null)
        {
            Logging.DBG("Error: no http listener context given for HandleHttpsEvent.");
            return;
        }
        HttpListenerRequest request = ctx.Request;
        HttpListenerResponse response = ctx.Response;
        string text = request.UserHostAddress;
        try
        {
            // Without a license nothing is written, and the response is closed in finally with its
            // default status.
            if (!scanConfig.LicenseCache.HasLicense)
            {
                Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, text + " " + request.HttpMethod + " " + request.Url.AbsolutePath + ": no license, the request is not handled.");
                return;
            }
            // Outside fallback mode, plain HTTP requests get an empty response.
            if (!isFallback && !request.IsSecureConnection)
            {
                return;
            }
            using StreamWriter streamWriter = new StreamWriter(response.OutputStream);
            // Lowercasing makes "/Push" and "/push" reach the same branch. AbsolutePath excludes
            // the query string, so query parameters never affect routing.
            string objA = request.Url.AbsolutePath.ToLower();
            if (object.Equals(objA, "/"))
            {
                // ShowQueueStatus decides whether the root path returns the full status page or a
                // single dash.
                if (scanConfig.ShowQueueStatus)
                {
                    streamWriter.Write(InfoPageString());
                }
                else
                {
                    streamWriter.WriteLine("-");
                }
            }
            else if (object.Equals(objA, "/push"))
            {
                // ParseScan catches its own errors and returns null on failure, so "OK" is written
                // even when the body could not be decoded. The remote endpoint address is used
                // here rather than UserHostAddress.
                ParseScan(request.InputStream, request.RemoteEndPoint.Address.ToString());
                streamWriter.WriteLine("OK");
            }
            else if (object.Equals(objA, "/lsagent"))
            {
                // The agent endpoint is served only when the license grants feature access.
                // Otherwise the response is a 403 with a short text body.
                if (scanConfig.LicenseCache.License.HasAccessToFeatures())
                {
                    Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, "Handling incoming request from LsAgent.");
                    // HandleEchoRequest sets the status code itself. Errors during action handling
                    // are logged there and swallowed, but an exception from FillVariables
                    // propagates to the catch below.
                    HandleEchoRequest(request.InputStream, response, text);
                    streamWriter.WriteLine("OK");
                }
                else
                {
                    response.StatusCode = 403;
                    streamWriter.WriteLine("outdated unlimited asset license");
                    Logging.LogSection(LogSection.ECHO_LIC, LogLevel.DEBUG, "Skipping LsAgent scan due to outdated unlimited asset license...");
                }
            }
            else if (object.Equals(objA, "/config"))
            {
                using MemoryStream memoryStream = scanConfig.GetMemConfigZippedStream();
                // The zipped config is copied straight to the response stream instead of going
                // through the text writer, because it is binary data.
                memoryStream.WriteTo(response.OutputStream);
            }
            else if (object.Equals(objA, "/cache"))
            {
                streamWriter.Write(InfoPageCacheString());
            }
            else
            {
                // Any unrecognised path gets a 404 with a short text body.
                response.StatusCode = 404;
                streamWriter.WriteLine("invalid url");
            }
            // Closing the writer flushes the buffered text to the output stream before the finally
            // block closes the response. Reversing this order would drop the body.
            streamWriter.Close();
        }
        catch (Exception ex)
        {
            Logging.DBG(text + " " + ex.Message);
            // The finally block still runs and closes the response before this exception leaves
            // the method.
            throw new HandleRequestError();
        }
        finally
        {
            ctx.Response.Close();
        }
    }

    /// <summary>
    /// Parses the agent request through FillVariables and answers according to its action.
    /// AUTHORISE, CONFIG and INSTALLER (when an installer exists) send a structured reply through
    /// Comm.SendResponse; the other actions only set a status code. A null parse result ends the
    /// method with nothing set.
    /// </summary>
    private void HandleEchoRequest(Stream strm, HttpListenerResponse response, string clientIp)
    {
        Dictionary<RequestParam, string> parameters = new Dictionary<RequestParam, string>();
        Dictionary<RequestFile, byte[]> files = new Dictionary<RequestFile, byte[]>();
        // Starts as AUTHORIZED, and nothing in this method reassigns it, so CONFIG, INSTALLER and
        // SCAN take their authorized branches.
        EchoAssetStatus echoAssetStatus = EchoAssetStatus.AUTHORIZED;
        Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, "Parsing variables from request.");
        // Called outside the try, so exceptions from parsing are not swallowed here and surface in
        // HandleHttpsEvent as HandleRequestError.
        RequestVariable requestVariable = echoManager.FillVariables(strm, clientIp);
        if (requestVariable == null)
        {
            return;
        }
        try
        {
            // Action values not listed in the cases leave the status untouched.
            switch (requestVariable.Action)
            {
                case RequestAction.STATUS:
                    response.StatusCode = 200;
                    break;
                case RequestAction.AUTHORISE:
                    {
                        // A fresh context is used for each request and disposed before the reply
                        // is sent. The stored status travels as the enum's ToString text in the
                        // ASSET_STATUS parameter.
                        using (IDbContext dbContext = new DbContextFactory().Create())
                        {
                            EchoAssetStatus storedStatus = echoManager.GetEchoAssetStatus(requestVariable.AssetKey, dbContext);
                            Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, string.Format("Assetstatus for asset {0}: {1}.", requestVariable.AssetKey, storedStatus.ToString()));
                            parameters.Add(RequestParam.ASSET_STATUS, storedStatus.ToString());
                        }
                        Comm.SendResponse(response, HttpStatusCode.OK, parameters, files);
                        break;
                    }
                case RequestAction.CONFIG:
                    if (echoAssetStatus == EchoAssetStatus.AUTHORIZED)
                    {
                        // Looked up by both asset key and operating system. The bytes are sent as
                        // the CONFIG file of the reply.
                        byte[] echoConfig = echoManager.GetEchoConfig(requestVariable.AssetKey, requestVariable.OperatingSystem);
                        if (echoConfig.Length == 0)
                        {
                            response.StatusCode = 204;
                        }
                        Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, string.Format("Config for asset {0} found.", requestVariable.AssetKey));
                        files.Add(RequestFile.CONFIG, echoConfig);
                        Comm.SendResponse(response, HttpStatusCode.OK, parameters, files);
                    }
                    else
                    {
                        response.StatusCode = 204;
                    }
                    break;
                case RequestAction.INSTALLER:
                    if (echoAssetStatus == EchoAssetStatus.AUTHORIZED)
                    {
                        Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, string.Format("Getting installer for {0}.", requestVariable.OperatingSystem));
                        // When no installer is returned for the operating system, nothing is added
                        // or sent, and the status is left as it was.
                        byte[] installerFile = echoManager.GetInstallerFile(requestVariable.OperatingSystem);
                        if (installerFile != null)
                        {
                            Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, string.Format("Sending {0} installer.", requestVariable.OperatingSystem));
                            files.Add(RequestFile.INSTALLER, installerFile);
                            Comm.SendResponse(response, HttpStatusCode.OK, parameters, files);
                        }
                    }
                    else
                    {
                        response.StatusCode = 204;
                    }
                    break;
                case RequestAction.SCAN:
                    {
                        // The asset limit is checked on a short-lived connection. The break inside
                        // the using exits the switch after the connection is disposed, so an
                        // over-limit scan is answered 200 without its data being saved.
                        using (IDbConnection dbConnection = db.NewDbConnection())
                        {
                            db.OpenConn(dbConnection);
                            if (scanConfig.IsOverAssetLimit(dbConnection))
                            {
                                Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, string.Format("Asset limit reached, data not saved for asset {0}.", requestVariable.AssetKey));
                                response.StatusCode = 200;
                                break;
                            }
                        }
                        if (echoAssetStatus == EchoAssetStatus.AUTHORIZED)
                        {
                            Logging.LogSection(LogSection.SCAN_MAIN, LogLevel.DEBUG, string.Format("Saving scanfile from asset {0}.", requestVariable.AssetKey));
                            // Requires FillVariables to supply the scan file as a MemoryStream.
                            // Any other stream type throws InvalidCastException, which the catch
                            // below logs.
                            byte[] scanFile = ZippingUtils.UnZip(((MemoryStream)requestVariable.ScanFile).ToArray());
                            // A non-null result from SaveEchoFile is answered 200. A null result
                            // is answered 204.
                            if (echoManager.SaveEchoFile(scanFile, requestVariable.AssetKey) != null)
                            {
                                response.StatusCode = 200;
                            }
                            else
                            {
                                response.StatusCode = 204;
                            }
                        }
                        else
                        {
                            response.StatusCode = 204;
                        }
                        break;
                    }
                // NONE and RESET need no work and are both answered 204.
                case RequestAction.NONE:
                case RequestAction.RESET:
                    response.StatusCode = 204;
                    break;
            }
        }
        catch (Exception ex)
        {
            // Errors during action handling are logged with the client address and swallowed, so
            // the response keeps whatever status was set before the failure.
            Logging.DBG(clientIp + " " + ex.Message);
        }
    }

    /// <summary>
    /// Builds the queue status page. Each shared collection is read under its own lock, one at a
    /// time, so each count is a snapshot of that collection alone and the counts are not consistent
    /// with each other. The deployment counts come from ServiceStarter.ScanConfig, not the injected
    /// config, and are read without a lock.
    /// </summary>
    private string InfoPageString()
    {
        StringBuilder stringBuilder = new StringBuilder("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
        stringBuilder.AppendLine();
        stringBuilder.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
        stringBuilder.AppendLine("<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\"/></head>");
        stringBuilder.AppendLine("<body>");
        stringBuilder.AppendLine("<font size=2 face=\"Verdana, Arial, Helvetica, sans-serif\">");
        stringBuilder.AppendLine("<strong>Prinemex " + scanConfig.ServiceVersion + "</strong>");
        stringBuilder.AppendLine("<br><br>");
        // The license's ToString output is inserted into the HTML as is.
        stringBuilder.AppendLine(scanConfig.LicenseCache.License.ToString());
        stringBuilder.AppendLine("<br>");
        stringBuilder.AppendLine("Total assets scanned: <strong>" + scanConfig.TotalProcessed + "</strong>");
        stringBuilder.AppendLine("<br><br>");
        stringBuilder.AppendLine("<table border=0 cellspacing=4 cellpadding=4>");
        stringBuilder.AppendLine("<tr>");
        // Only the count is read, so the push queue lock is held just for that read.
        lock (pushWaitQueueManager.LockPushWaitQueue)
        {
            stringBuilder.AppendLine("<td valign=top><strong>LsPush queue: " + pushWaitQueueManager.PushWaitQueue.Count + "</strong></td><td></td><td></td>");
        }
        stringBuilder.AppendLine("</tr><tr>");
        stringBuilder.AppendLine("<td valign=top><strong>Deployment schedules: " + ServiceStarter.ScanConfig.DeploymentScheduleList.Count + "</strong></td><td></td><td></td>");
        stringBuilder.AppendLine("</tr><tr>");
        stringBuilder.AppendLine("<td valign=top><strong>Assets in deployment queue: " + ServiceStarter.ScanConfig.DeploymentRunNowList.Count + "</strong></td><td></td><td></td>");
        stringBuilder.AppendLine("</tr><tr>");
        stringBuilder.AppendLine("<td valign=top><strong>Active deployments: " + ServiceStarter.ScanConfig.PackageScheduleList.Count + "</strong></td><td></td><td></td>");
        stringBuilder.AppendLine("</tr><tr>");
        stringBuilder.AppendLine("<td valign=top><strong>Deployment processes: " + ServiceStarter.ScanConfig.PackageProcessList.Count + "</strong></td><td></td><td></td>");
        stringBuilder.AppendLine("</tr>");
        stringBuilder.AppendLine("</tr><tr>");
        stringBuilder.AppendLine("<tr>");
        // One lock covers both counts, so the priority and normal counts come from the same
        // moment.
        lock (computerWaitQueue.LockObject)
        {
            stringBuilder.AppendLine("<td valign=top><strong>Computer priority queue: " + computerWaitQueue.GetCount(ActiveQueueType.Prio) + "</strong></td>");
            stringBuilder.AppendLine("<td valign=top><strong>Computer queue: " + computerWaitQueue.GetCount(ActiveQueueType.Normal) + "</strong></td>");
        }
        lock (threadListManager.LockMyThreadList)
        {
            stringBuilder.AppendLine("<td valign=top><strong>Scans running: " + threadListManager.MyThreadList.Count + "</strong></td>");
        }
        // The IP queue count and the IP thread count share one table cell, which is opened here
        // and closed under the next lock.
        lock (ipWaitQueue.LockObject)
        {
            stringBuilder.AppendLine("<td valign=top><strong>IP scanning queue: " + ipWaitQueue.Count + "<br>");
        }
        lock (threadListManager.LockIpThreadList)
        {
            stringBuilder.AppendLine("IP scans running: " + threadListManager.IpThreadList.Count + "</strong></td>");
        }
        stringBuilder.AppendLine("</tr>");
        stringBuilder.AppendLine("<tr>");
        // The computer queue lock is taken again for enumeration, so the queues cannot change
        // while they are iterated. Their contents may differ from the counts printed above.
        lock (computerWaitQueue.LockObject)
        {
            stringBuilder.AppendLine("<td valign=top>");
            foreach (Asset queuedAsset in computerWaitQueue.GetEnumerator(ActiveQueueType.Prio))
            {
                stringBuilder.AppendLine(queuedAsset.LoggedOn + " " + queuedAsset.Domain + "\\" + queuedAsset.AssetName + "<br>");
            }
            stringBuilder.AppendLine("</td>");
            stringBuilder.AppendLine("<td valign=top>");
            foreach (Asset queuedAsset in computerWaitQueue.GetEnumerator(ActiveQueueType.Normal))
            {
                // Assets scanned by IP are listed by IP address. All others are listed as
                // domain\name, with the logged-on value first.
                if (queuedAsset.ScanOnIP)
                {
                    stringBuilder.AppendLine(queuedAsset.LoggedOn + " " + queuedAsset.IpAddress + "<br>");
                }
                else
                {
                    stringBuilder.AppendLine(queuedAsset.LoggedOn + " " + queuedAsset.Domain + "\\" + queuedAsset.AssetName + "<br>");
                }
            }
            stringBuilder.AppendLine("</td>");
        }
        lock (threadListManager.LockMyThreadList)
        {
            stringBuilder.AppendLine("<td valign=top>");
            // Iterated by index while the thread list lock is held, so the count cannot change
            // during the loop.
            for (int i = 0; i <= threadListManager.MyThreadList.Count - 1; i++)
            {
                stringBuilder.AppendLine(threadListManager.MyThreadList[i].TheThread.Name + "<br>");
            }
            stringBuilder.AppendLine("</td>");
        }
        lock (threadListManager.LockIpThreadList)
        {
            stringBuilder.AppendLine("<td valign=top>");
            for (int j = 0; j <= threadListManager.IpThreadList.Count - 1; j++)
            {
                stringBuilder.AppendLine(threadListManager.IpThreadList[j].TheThread.Name + "<br>");
            }
            stringBuilder.AppendLine("</td>");
        }
        stringBuilder.AppendLine("</tr>");
        stringBuilder.AppendLine("</table>");
        stringBuilder.AppendLine("</font>");
        stringBuilder.AppendLine("</body>");
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds a cache overview page with one sortable row per configuration cache. Row values come
    /// from CachedItems or GetData() depending on the cache, and each row is built by
    /// CreateInfoPageRow.
    /// </summary>
    private string InfoPageCacheString()
    {
        StringBuilder stringBuilder = new StringBuilder("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
        stringBuilder.AppendLine();
        stringBuilder.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
        stringBuilder.AppendLine("<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\"/>");
        // The nth-child rule shades every second row. The commented-out rule has no effect.
        stringBuilder.AppendLine(@"<style>
                            table {
  border-spacing: 0;
  border: 1px solid #ddd;
}

th {
  cursor: pointer;
}

th, td {
  text-align: left;
  padding: 16px;
}

/*.jsonColumn{
  max-width: 250px;
  word-wrap: break-word;
}*/

tr:nth-child(even) {
  background-color: #f2f2f2
}</style>");
        // sortTable bubble-sorts the rows of the first element with the given class on column n by
        // swapping adjacent rows. Row 0, the header, is skipped because i starts at 1. Numeric
        // cells compare as numbers, "-" counts as 0, and other text compares lowercased. If an
        // ascending pass makes no swap, the direction flips to descending, so clicking an already
        // sorted column reverses it.
        stringBuilder.AppendLine(@"<script>function sortTable(tableClass, n) {
  var table, rows, switching, i, x, y, shouldSwitch, dir, switchcount = 0;

  table = document.getElementsByClassName(tableClass)[0];
  switching = true;
  dir = ""asc"";
  while (switching) {
      switching = false;
      rows = table.getElementsByTagName(""TR"");
      for (i = 1; i < (rows.length - 1); i++) {
          shouldSwitch = false;
          x = rows[i].getElementsByTagName(""TD"")[n];
          y = rows[i + 1].getElementsByTagName(""TD"")[n];
          var xContent = (isNaN(x.innerHTML)) 
              ? (x.innerHTML.toLowerCase() === '-')
                    ? 0 : x.innerHTML.toLowerCase()
              : parseFloat(x.innerHTML);
          var yContent = (isNaN(y.innerHTML)) 
              ? (y.innerHTML.toLowerCase() === '-')
                    ? 0 : y.innerHTML.toLowerCase()
              : parseFloat(y.innerHTML);
          if (dir == ""asc"") {
              if (xContent > yContent) {
                  shouldSwitch= true;
                  break;
              }
          } else if (dir == ""desc"") {
              if (xContent < yContent) {
                  shouldSwitch= true;
                  break;
              }
          }
      }
      if (shouldSwitch) {
          rows[i].parentNode.insertBefore(rows[i + 1], rows[i]);
          switching = true;
          switchcount ++;      
      } else {
          if (switchcount == 0 && dir == ""asc"") {
              dir = ""desc"";
              switching = true;
          }
      }
   }
}</script>");
        stringBuilder.AppendLine("</head>");
        stringBuilder.AppendLine("<body>");
        stringBuilder.AppendLine("<font size=2 face=\"Verdana, Arial, Helvetica, sans-serif\">");
        stringBuilder.AppendLine("<strong>Prinemex " + scanConfig.ServiceVersion + "</strong>");
        stringBuilder.AppendLine("<br>");
        stringBuilder.AppendLine("Cache overview");
        stringBuilder.AppendLine("<br>");
        stringBuilder.AppendLine("<table class=\"myTable\" border=0 cellspacing=4 cellpadding=4>");
        // The indexes 0, 1 and 2 match the cell order that CreateInfoPageRow writes: name, size,
        // count.
        stringBuilder.AppendLine("<tr><th onclick=\"sortTable('myTable',0)\">Cache Name</th><th onclick=\"sortTable('myTable',1)\">Cache Memory Size (Bytes)</th><th onclick=\"sortTable('myTable',2)\">Cache Item Count</th></tr>");
        // A cache whose data cannot be read or serialized adds only an empty line, so its row is
        // left out of the table.
        stringBuilder.AppendLine(CreateInfoPageRow("AwsScanningRegions", scanConfig.AwsScanningRegions.CachedItems));
        stringBuilder.AppendLine(CreateInfoPageRow("AzureScanningTargetCache", scanConfig.AzureScanningTargetCache.CachedItems));
        stringBuilder.AppendLine(CreateInfoPageRow("HtblAgentOptions", scanConfig.HtblAgentOptions.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("HtblEmailAccounts", scanConfig.HtblEmailAccounts.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("HtblEmailFilters", scanConfig.HtblEmailFilters.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("HtblEmailTemplates", scanConfig.HtblEmailTemplates.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("HtblFooterAttachements", scanConfig.HtblFooterAttachements.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("IntuneScanningTargetCache", scanConfig.IntuneScanningTargetCache.CachedItems));
        stringBuilder.AppendLine(CreateInfoPageRow("Office365ScanningTargetCache", scanConfig.Office365ScanningTargetCache.CachedItems));
        stringBuilder.AppendLine(CreateInfoPageRow("PerformanceCounterTargetsCache", scanConfig.PerformanceCounterTargetsCache.CachedItems));
        stringBuilder.AppendLine(CreateInfoPageRow("TblAssetGroups", scanConfig.TblAssetGroups.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAdsiSchedule", scanConfig.TsysAdsiSchedule.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAsDomains", scanConfig.TsysAsDomains.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAsOU", scanConfig.TsysAsOU.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAsServersCache", scanConfig.TsysAsServersCache.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAssetGroupScan", scanConfig.TsysAssetGroupScan.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAssetTypeExclude", scanConfig.TsysAssetTypeExclude.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAsSites", scanConfig.TsysAsSites.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAsWorkgroups", scanConfig.TsysAsWorkgroups.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAwsScanningRegionCredentials", scanConfig.TsysAwsScanningRegionCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysAzureScanningTargetCredentials", scanConfig.TsysAzureScanningTargetCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysConfig", scanConfig.TsysConfig.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysCredentials", scanConfig.TsysCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysDomainControllers", scanConfig.TsysDomainControllers.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysDomainCredentials", scanConfig.TsysDomainCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysDomainExclude", scanConfig.TsysDomainExclude.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysDoNotScan", scanConfig.TsysDoNotScan.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysEventAlerts", scanConfig.TsysEventAlerts.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysEventfilter", scanConfig.TsysEventfilter.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysEventIgnore", scanConfig.TsysEventIgnore.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysFiles", scanConfig.TsysFiles.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysIntuneScanningTargetCredentials", scanConfig.TsysIntuneScanningTargetCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysIPExclude", scanConfig.TsysIPExclude.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysIPLocations", scanConfig.TsysIPLocations.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysIPRangeCredentials", scanConfig.TsysIPRangeCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysIpScanRanges", scanConfig.TsysIpScanRanges.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysLogSchedule", scanConfig.TsysLogSchedule.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysMacBlacklist", scanConfig.TsysMacBlacklist.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysMailConfig", scanConfig.TsysMailConfig.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysManufacturerTranslation", scanConfig.TsysManufacturerTranslation.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysModelTranslation", scanConfig.TsysModelTranslation.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysO365ScanningTargetCredentials", scanConfig.TsysO365ScanningTargetCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysOidLookup", scanConfig.TsysOidLookup.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysRegistry", scanConfig.TsysRegistry.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysSerialsCache", scanConfig.TsysSerialsCache.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysSerialTranslation", scanConfig.TsysSerialTranslation.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysSystemSkuTranslation", scanConfig.TsysSystemSkuTranslation.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysUniqueIpCredentials", scanConfig.TsysUniqueIpCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysUniqueWindowsCredentials", scanConfig.TsysUniqueWindowsCredentials.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysUserSchedule", scanConfig.TsysUserSchedule.GetData()));
        stringBuilder.AppendLine(CreateInfoPageRow("TsysWaitTime", scanConfig.TsysWaitTime.GetData()));
        stringBuilder.AppendLine("</table>");
        stringBuilder.AppendLine("</font>");
        stringBuilder.AppendLine("</body>");
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Measures a cache by materializing it once, counting the items and serializing them to JSON
    /// with Newtonsoft.Json. The reported size is the UTF-8 byte length of that JSON, not the
    /// memory used. For example, two items serialized as [{"A":1},{"A":2}] give a size of 17 and a
    /// count of 2. Any failure is logged and returns an empty string.
    /// </summary>
    private static string CreateInfoPageRow<T>(string cacheName, IEnumerable<T> cachedItems)
    {
        try
        {
            // Materialized once so that the count and the serialization see the same items and the
            // source is enumerated only once.
            List<T> items = cachedItems.ToList();
            int count = items.Count();
            string json = JsonConvert.SerializeObject(items);
            int sizeInBytes = Encoding.UTF8.GetBytes(json).Length;
            return string.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>", cacheName, sizeInBytes, count);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "Cache error: " + ex.Message);
        }
        return string.Empty;
    }

    /// <summary>
    /// Gunzips the upload and decodes the text. The gzip format ends with a 4-byte field holding
    /// the uncompressed length. That length must be greater than 0 and below 104857600, or the
    /// method throws, logs and returns an empty string.
    /// </summary>
    private static string DecryptData(MemoryStream inp, string ip)
    {
        string data = string.Empty;
        byte[] lengthBytes = new byte[5];
        try
        {
            if (inp != null && inp.Length > 0)
            {
                byte[] buffer = new byte[inp.Length + 1];
                inp.Read(buffer, 0, (int)inp.Length);
                // Positions the stream at the start of the 4-byte length field at the end of the
                // gzip data.
                int lengthPosition = (int)(inp.Length - 4);
                inp.Position = lengthPosition;
                inp.Read(lengthBytes, 0, 4);
                // BitConverter reads the four bytes in machine byte order. The fifth byte of
                // lengthBytes is never filled.
                int count = BitConverter.ToInt32(lengthBytes, 0);
                if (count <= 0 || count >= 104857600)
                {
                    throw new Exception("Illegal file length: " + count);
                }
                // The extra 101 bytes leave room for ReadFullStream's final 100-byte read at the
                // end of the data. For example, a length of 250 gives a 351-byte buffer: reads of
                // 100, 100 and 50 reach offset 250, and the last read into positions 250 to 349
                // returns 0.
                byte[] decompressed = new byte[count + 100 + 1];
                // The earlier reads left the position at the end, so it is rewound before
                // decompressing.
                inp.Position = 0L;
                // Disposing the GZipStream also closes the memory stream it wraps, so inp is
                // unusable after this block.
                using (var gZipStream = new GZipStream(inp, System.IO.Compression.CompressionMode.Decompress))
                {
                    ReadFullStream(gZipStream, decompressed, 100);
                    gZipStream.Close();
                }
                // Encodings are tried in order: UTF-16, UTF-8, UTF-32, then ASCII. The loop stops
                // at the first decoding whose lowercased text contains the marker. If none
                // matches, data keeps the ASCII decoding. The unused zero tail of the buffer
                // decodes as null characters at the end of the string.
                Encoding[] encodings = new Encoding[4]
                {
                new UnicodeEncoding(),
                new UTF8Encoding(),
                new UTF32Encoding(),
                new ASCIIEncoding()
                };
                foreach (Encoding encoding in encodings)
                {
                    data = encoding.GetString(decompressed);
                    if (data.ToLowerInvariant().Contains("ralvorix"))
                    {
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "LSPUSH decrypt from " + ip);
        }
        return data;
    }

    /// <summary>
    /// Buffers the upload, decodes it and reads the asset's unique identifier from the XML. The
    /// scan is queued only if no queued entry has the same identifier, compared case-insensitively,
    /// but the result is returned either way. Null input or an empty body returns null. Errors are
    /// logged, and whatever result was built so far is returned.
    /// </summary>
    public LSScanInfo ParseScan(Stream inp, string ip)
    {
        LSScanInfo result = null;
        using MemoryStream memoryStream = new MemoryStream();
        try
        {
            if (inp != null)
            {
                // The upload is copied into memory because DecryptData needs a seekable stream to
                // read the trailing length field.
                Copy(inp, memoryStream);
                if (memoryStream.Length > 0)
                {
                    result = new LSScanInfo();
                    // Rewound after copying because Copy leaves the position at the end of the
                    // data.
                    memoryStream.Position = 0L;
                    result.DecompressedData = DecryptData(memoryStream, ip);
                    // XmlConvert.DecodeName turns escapes of the form _xHHHH_ back into the
                    // characters they encode.
                    result.AssetUnique = XmlConvert.DecodeName(result.GetComputerUniqueFromXML());
                    // The duplicate check and the enqueue happen under the same lock, so two
                    // concurrent uploads for one asset cannot both be queued.
                    lock (pushWaitQueueManager.LockPushWaitQueue)
                    {
                        if (!pushWaitQueueManager.PushWaitQueue.Any((LSScanInfo f) => f.AssetUnique.Equals(result.AssetUnique, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            pushWaitQueueManager.PushWaitQueue.Enqueue(result);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "LSPUSH decrypt");
        }
        return result;
    }

    /// <summary>
    /// Checks both streams, returns at once for an empty seekable input, then copies in chunks of
    /// at most 1024 bytes until Read returns 0. Positions are left wherever the copy ends.
    /// </summary>
    private static void Copy(Stream input, Stream output)
    {
        if (input == null)
        {
            throw new ArgumentNullException("input");
        }
        if (output == null)
        {
            throw new ArgumentNullException("output");
        }
        if (!input.CanRead)
        {
            throw new ArgumentException("Input stream must support CanRead");
        }
        if (!output.CanWrite)
        {
            throw new ArgumentException("Output stream must support CanWrite");
        }
        if (input.CanSeek && input.Length == 0)
        {
            return;
        }
        byte[] buffer = new byte[1024];
        int count = buffer.Length;
        while (true)
        {
            count = input.Read(buffer, 0, count);
            if (count == 0)
            {
                break;
            }
            output.Write(buffer, 0, count);
        }
    }

    /// <summary>
    /// Reads into the buffer in requests of numBytes each, moving the offset forward by whatever
    /// arrived, until Read returns 0. It returns the total number of bytes read. The caller must
    /// size the buffer so that the final request at the end of the data still fits.
    /// </summary>
    private static int ReadFullStream(Stream stream, byte[] buffer, int numBytes)
    {
        int offset = 0;
        int total = 0;
        while (true)
        {
            int read = stream.Read(buffer, offset, numBytes);
            if (read == 0)
            {
                break;
            }
            offset += read;
            total += read;
        }
        return total;
    }

    /// <summary>
    /// Linear search that returns true at the first entry whose IPToPing equals the given one,
    /// ignoring case. An empty list returns false.
    /// </summary>
    public static bool ContainsIpAddress(IEnumerable<IpAddressToScan> list, IpAddressToScan ip)
    {
        foreach (IpAddressToScan item in list)
        {
            if (item.IPToPing.Equals(ip.IPToPing, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }
}
