/*
 * Sends report exports and queued event alerts by e-mail over SMTP or EWS, and writes each outcome
 * back to the database. ReportMailing walks the mail configuration rows. A row flagged with Error
 * -1 gets a test mail. Otherwise, when report sending is on, each report marked for mailing passes
 * through SendAndUpdate, which checks send-now flags or schedules. It then goes to
 * TsysMailSendAndUpdateStatus, which applies the license gate and runs the report query, and on to
 * TsysMailSendStatus, which builds a CSV, Excel or HTML export and mails or stores it.
 * EventAlertMailing drains a shared static queue, and both paths use SendMailSMTP or SendMailEWS,
 * which report failure through an out string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GemBox.Spreadsheet;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;


/// <summary>
/// Keeps no state between calls beyond its injected services; each public entry point reads the
/// configuration rows afresh through _scanConfig.
/// </summary>
internal sealed class AlertMailer : IAlertMailing
{
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;

    private readonly IDateTimeService _dateTimeService;

    /// <summary>
    /// A null dependency is rejected at once with ArgumentNullException, so the other methods use
    /// the fields without checks.
    /// </summary>
    public AlertMailer(IScanConfig scanConfig, IDB db,
        IDateTimeService dateTimeService)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }
    /// <summary>
    /// Type objects compared against DataColumn.DataType in ConvertDateColumn, where Guid columns
    /// are retyped to string.
    /// </summary>
    private static readonly Type GuidType = typeof(Guid);
    private static readonly Type StringType = typeof(string);
    #region ReportMailing
    /// <summary>
    /// Uses one connection for the whole pass. An exception inside one configuration row is logged
    /// and the loop moves on to the next row; only failures outside that per-row try, such as
    /// reading the configuration rows, reach the outer catch. The connection is closed explicitly
    /// and then disposed by the using block.
    /// </summary>
    public void ReportMailing()
    {
        using (IDbConnection conn = _db.NewDbConnection())
        {
            // Registers the GemBox license before any ExcelFile is created further down in
            // TsysMailSendStatus; it runs on every pass, even when no Excel report is built.
            SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");

            try
            {
                foreach (var row in _scanConfig.TsysMailConfig.GetData())
                {
                    try
                    {
                        // in case of mail configuration error send a test email
                        if (row.Error == -1)
                        {
                            // From falls back to a fixed address when SmtpFrom is an empty string;
                            // the recipient is always SmtpFrom itself.
                            var message = new MailMessage();

                            message.From.Add(row.SmtpFrom == string.Empty ? "Alert@test.com" : row.SmtpFrom);
                            message.To.Add(row.SmtpFrom);
                            message.Subject = "Alert Test";
                            message.BodyHtml = "Hi, <br /> This Is An Alert Test.";

                            var error = string.Empty;
                            // Protocol picks the transport: SMTP goes through SendMailSMTP, any
                            // other value through SendMailEWS. Neither throws on a send failure;
                            // the text comes back in error.
                            var success = row.Protocol == AlertProtocol.SMTP ?
                                SendMailSMTP(row, message, _scanConfig.CredentialEncryption, out error) :
                                SendMailEWS(row, message, _scanConfig.CredentialEncryption, out error);
                            // A rejection whose text begins with this phrase is replaced by a hint
                            // about the From address, because in this test the only recipient is
                            // that same address.
                            if (error.StartsWith("One or more recipients rejected."))
                            {
                                error = "One or more recipients rejected. Please make sure that your 'From' address is a valid E-mail address.";
                            }

                            // Stores the result for this server: Error 0 with empty text on
                            // success, 1 with the message on failure, so the -1 flag is cleared
                            // either way.
                            _db.ExecuteNonQuery(conn, "update tsysMailConfig set Error = @Error, ErrorText = @ErrorText, LastTried = " + _scanConfig.SqlRepository.GetCurrentDateSql + " where servername = @servername", new[]
                            {
                                _db.NewDBParameter("@Error", success ? 0 : 1),
                                _db.NewDBParameter("@ErrorText", success ? string.Empty : error),
                                _db.NewDBParameter("@servername", _scanConfig.ThisServer)
                            });
                            // to determine when the changes need to apply
                            _db.ExecuteNonQuery(conn, @"update tsysupdate set mail=" + _scanConfig.SqlRepository.GetCurrentDateSql);


                        }
                        else if (row.SendAlertReports.GetValueOrDefault())
                        {
                            // MailNow forces every report with Sendmail = 1 out now, bypassing the
                            // schedules; it is reset after the loop below.
                            var sendMailNow = row.MailNow.GetValueOrDefault();

                            // The license is checked once per configuration row and the same
                            // answer applies to every report in this pass.
                            var allowExportResponse = this.GetAllowExport(conn);

                            // The LEFT JOIN keeps reports whose mail group has no row in
                            // tsysMailgroups; their Members column is then null in the result.
                            using (var reports = _db.ExecuteDataset(conn, @"SELECT tsysreports.Reportquery, tsysreports.Reporttitle, tsysreports.AlertType, tsysreports.ExportType, tsysreports.Overwrite, tsysreports.LastAlert, 
                                        tsysreports.Mailgroup, tsysMailgroups.Members, tsysreports.SendNow, tsysreports.ExportError
                                        FROM tsysreports LEFT JOIN tsysMailgroups ON tsysreports.Mailgroup = tsysMailgroups.Mailgroup 
                                        WHERE (tsysreports.Sendmail = 1)"))
                            {
                                foreach (DataRow report in reports.Rows)
                                {
                                    // SendAndUpdate catches its own errors and writes them to the
                                    // report row, so one failing report does not stop the others.
                                    this.SendAndUpdate(report, conn, row, sendMailNow, allowExportResponse);
                                }
                            }

                            // Cleared only after all reports were processed; if an exception skips
                            // this step the flag stays set and the next pass sends everything
                            // again.
                            if (sendMailNow)
                            {
                                _db.ExecuteNonQuery(conn, @"update tsysmailconfig set mailnow=0  where Servername=@servername",
                                    _db.NewDBParameter("@servername", _scanConfig.ThisServer));

                                // to determine when the changes need to apply
                                _db.ExecuteNonQuery(conn,
                                    @"UPDATE tsysupdate SET mail=" + _scanConfig.SqlRepository.GetCurrentDateSql);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Logging.Info(exception, "Error update db during report mailing");
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Info("Error during report mailing: " + exception.Message);
            }
            _db.CloseConn(conn);
        }
    }

    /// <summary>
    /// Decides whether one report is due. A report-level SendNow or the configuration's MailNow
    /// sends it at once. Otherwise each schedule linked through tsysAlertSchedule is checked, and
    /// the report is sent once per due schedule, so two due schedules mean two mails in one pass.
    /// Any exception is stored as the report's ExportError and clears SendNow.
    /// </summary>
    private void SendAndUpdate(DataRow report, IDbConnection conn, TsysMailConfigCachedRow mailConfigRow, bool sendMailNow, AllowExportResponse allowExportResponse)
    {
        // Both cached rows are built from the same joined DataRow, which carries the report
        // columns and the mail group's Members.
        TsysReportsCachedRow reportCacheRow = new TsysReportsCachedRow(report);
        TsysMailGroupsCachedRow mailGroupsRow = new TsysMailGroupsCachedRow(report);
        try
        {
            if (reportCacheRow.SendNow.GetValueOrDefault() || sendMailNow)
            {
                TsysMailSendAndUpdateStatus(report, conn, mailConfigRow, reportCacheRow, mailGroupsRow, allowExportResponse);
            }
            else
            {
                // AlertId is matched against the report's Reportquery value, which serves as the
                // report key here and in the tsysreports updates.
                using (var scheduleData = _db.ExecuteDataset(conn, @"SELECT tsysSchedule.StartTime, tsysSchedule.Interval, tsysSchedule.WeekDays, tsysSchedule.MonthDays,tsysSchedule.ExecutionMode, tsysAlertSchedule.LastRun, tsysAlertSchedule.AlertScheduleId FROM tsysSchedule INNER JOIN tsysAlertSchedule ON tsysSchedule.ScheduleId = tsysAlertSchedule.ScheduleId WHERE AlertId = @p1",
                _db.NewDBParameter("@p1", report["reportquery"])))
                {
                    foreach (DataRow row in scheduleData.Rows)
                    {
                        int alertScheduleId = int.Parse(row["AlertScheduleId"].ToString());
                        var startTime = Utils.FixDbNullDateTime(row["StartTime"]).Ticks;
                        var interval = Utils.FixDbNull<long>(row["Interval"]);
                        byte weekDays = Utils.FixDbNull<byte>(row["WeekDays"]);
                        var monthDays = (uint)Utils.FixDbNullInt(row["MonthDays"]);
                        long lastRun = row["LastRun"].Equals(null) ? 0 : Utils.FixDbNullDateTime(row["LastRun"]).Ticks;
                        // Start time and last run are passed as DateTime ticks; the schedule
                        // object computes the next run from them.
                        Schedule mySchedule = Schedule.CreateSchedule(startTime, interval, weekDays, monthDays);
                        // With Interval 0 the next run is computed from the last run alone; with
                        // any other interval the current database time is passed as well. The
                        // ticks are turned back into a DateTime.
                        DateTime nextSchedule = new DateTime(interval == 0 ? mySchedule.getNextSchedule(lastRun) : mySchedule.getNextSchedule(lastRun, _dateTimeService.GetDatabaseDateTime().Ticks));
                        // Due means the next run lies before the database clock and is not 0
                        // ticks, so a 0 result never triggers a send here. Example: next run 09:00
                        // and database time 09:05 sends the report.
                        if ((nextSchedule.Ticks < _dateTimeService.GetDatabaseDateTime().Ticks && nextSchedule.Ticks != 0) || sendMailNow)
                        {
                            TsysMailSendAndUpdateStatus(report, conn, mailConfigRow, reportCacheRow, mailGroupsRow, allowExportResponse);
                            // LastRun is stamped with the database's current time after each
                            // schedule-driven send attempt, and this value feeds the next
                            // computation; the SendNow path above leaves schedules untouched.
                            _db.ExecuteNonQuery(conn, "update tsysAlertSchedule set LastRun=" + _scanConfig.SqlRepository.GetCurrentDateSql + " where AlertScheduleId=@AlertScheduleId",
                                _db.NewDBParameter("@AlertScheduleId", alertScheduleId));
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including an unparsable schedule value, is stored on the report row and
            // clears its SendNow flag.
            UpdateReports(conn, report["reportquery"].ToString(), ex.Message);
        }
    }

    /// <summary>
    /// Runs the report only when the license allows export. GetReportSQL turns the report key into
    /// the query text, held in the variable subject. An empty result or a license refusal is
    /// written to the report row instead of sending mail.
    /// </summary>
    private void TsysMailSendAndUpdateStatus(DataRow row, IDbConnection conn, TsysMailConfigCachedRow mailConfigRow,
        TsysReportsCachedRow reportCacheRow, TsysMailGroupsCachedRow mailGroupsRow, AllowExportResponse allowExportResponse)
    {
        string sqlStatement = row["reportquery"].ToString(),
            subject = _db.GetReportSQL(sqlStatement);

        //  select the specified info from the assets db to be exported
        if (allowExportResponse.IsAllowed)
        {
            using (DataTable dataTable = _db.ExecuteDataset(conn, subject))
            {
                if (dataTable.Rows.Count > 0)
                {
                    this.TsysMailSendStatus(conn, mailConfigRow, reportCacheRow, mailGroupsRow, dataTable);
                }
                else
                {
                    // Empty results are recorded as an error text and nothing is sent.
                    this.UpdateReports(conn, sqlStatement, "There are no results in this report");
                }
            }
        }
        else
        {
            this.UpdateReports(conn, sqlStatement, allowExportResponse.Message);
        }
    }

    /// <summary>
    /// Determines license status and return adequate message to the user 
    /// </summary>
    private AllowExportResponse GetAllowExport(IDbConnection conn)
    {
        ILicense lic = _scanConfig.LicenseCache.License;
        var hasTrialLicense = lic.Type == LicenseType.Trial && lic.Status == LicenseStatus.Valid;
        var hasExpiredLicense = lic.Type == LicenseType.Trial && lic.Status == LicenseStatus.Expired;
        // The asset limit is only queried for expired licenses; for any other status it counts as
        // not exceeded.
        var licenseOverAssetLimit = lic.Status == LicenseStatus.Expired ? lic.IsOverAssetLimit(conn) : default;
        var dfLicense = hasExpiredLicense && !licenseOverAssetLimit;
        var dfLicenseOverAssetLimit = hasExpiredLicense & licenseOverAssetLimit;
        var niceLicenseOverAssetLimit = lic.Type != LicenseType.Trial && lic.Type != LicenseType.Invalid & lic.Status == LicenseStatus.Expired;
        // Traced outcomes: a valid trial is refused; an expired trial over the asset limit is
        // refused; an expired trial within the limit passes every check and is allowed; an expired
        // non-trial license within the limit reaches the last check and gets the invalid-key
        // message; a valid non-trial license is allowed.
        if (hasTrialLicense)
        {
            return new AllowExportResponse(false, @"In trial mode, you can't export data.");
        }
        else if (dfLicenseOverAssetLimit)
        {
            return new AllowExportResponse(false, @"Your license has expired and you have exceeded your asset limit. In this state, you can't export data.");
        }
        else if (niceLicenseOverAssetLimit & licenseOverAssetLimit)
        {
            return new AllowExportResponse(false, @"Your license has expired and you have exceeded your asset limit. In this state, you can't export data.");
        }
        else if (lic.Status == LicenseStatus.Blocked)
        {
            return new AllowExportResponse(false, @"Your license has been blocked. In this state, you can't export data.");
        }
        else if (lic.Type == LicenseType.Invalid || (lic.Status != LicenseStatus.Valid && !dfLicense))
        {
            return new AllowExportResponse(false, @"Your license key is invalid. In this state, you can't export data.");
        }
        else
        {
            return new AllowExportResponse();
        }

    }

    /// <summary>
    /// Records an error text for a report without touching LastAlert, and clears SendNow so a
    /// forced send is not repeated on the next pass.
    /// </summary>
    private void UpdateReports(IDbConnection conn, string reportquery, string errorText)
    {
        _db.ExecuteNonQuery(conn, @"update tsysreports set Sendnow=0, ExportError=@ExportError, ErrorDate=" + _scanConfig.SqlRepository.GetCurrentDateSql + " where Reportquery=@reportquery", new[]
        {
            _db.NewDBParameter("@reportquery", reportquery),
            _db.NewDBParameter("@ExportError", errorText)
        });
    }

    #endregion

    #region EventAlertMailing
    /// <summary>
    /// Drains the shared event-alert queue until TryDequeue finds it empty. Each alert is sent once
    /// per configuration row with event alerts on. A failure for one alert is logged to the
    /// database and the loop goes on. The one-second pause follows every dequeued item, so a
    /// backlog of n alerts takes at least n seconds.
    /// </summary>
    public void EventAlertMailing()
    {
        // The initial instance is replaced by the first TryDequeue; it only gives the variable a
        // value.
        var eventalert = new EventAlert();

        try
        {
            while (ServiceStarter.EventAlertQueue.TryDequeue(out eventalert))
            {
                // Null items are skipped but still cost the one-second pause below.
                if (eventalert is not null)
                {
                    try
                    {
                        // Send event alert to admin that set up alerts.
                        foreach (var row in _scanConfig.TsysMailConfig.GetData())
                        {
                            if (row.SendEventAlerts.GetValueOrDefault())
                            {
                                var message = new MailMessage();

                                // Recipients arrive as one semicolon-separated string and all go
                                // to Bcc, so they don't see each other: "a@x;b@y" gives two Bcc
                                // entries.
                                foreach (var address in eventalert.MailRecipients.Split(';'.ToString().ToCharArray()))
                                {
                                    message.Bcc.Add(address);
                                }

                                // Unlike the test mail, From here uses SmtpFrom with its display
                                // name and has no fallback address.
                                message.From = new MailAddress(row.SmtpFrom, row.SmtpFromDisplay);

                                message.BodyHtml =
                                    "<font size=\"2\" face=\"Verdana\">";
                                message.BodyHtml = message.BodyHtml + "Alert: <b>" + eventalert.Alertname +
                                                   "</b><br>";
                                message.BodyHtml = message.BodyHtml + "Computer: <b>" + eventalert.AssetUnique +
                                                   "</b><br>";
                                message.BodyHtml = message.BodyHtml + "Time: <b>" +
                                                   eventalert.Timegenerated.ToString() +
                                                   "</b><br>";
                                message.BodyHtml = message.BodyHtml + "EventID: <b>" + eventalert.Eventcode +
                                                   "</b><br>";
                                message.BodyHtml = message.BodyHtml + "Source: <b>" + eventalert.Sourcename +
                                                   "</b><br>";
                                if (eventalert.User != null)
                                {
                                    message.BodyHtml = message.BodyHtml + "User: <b>" + eventalert.User + "</b><br>";
                                }

                                // Line feeds in the event text become <br> so the text keeps its
                                // line layout in the HTML body.
                                message.BodyHtml = message.BodyHtml + "<br>" +
                                                   eventalert.Message.Replace(MyStrings.VbLf(), "<br>") +
                                                   "<br>";
                                message.BodyHtml = message.BodyHtml + "<br>";
                                message.BodyHtml = message.BodyHtml +
                                                   "<i>This message was automatically sent by the Contoso alert reporting engine.<br>";
                                message.BodyHtml = message.BodyHtml +
                                                   "Replies to this address are not monitored.</i></font><br>";
                                // Only the alert name is trimmed: asset "DOM\PC1" with alert name
                                // " Disk " gives "[EVT] DOM\PC1 Disk".
                                message.Subject = "[EVT] " + eventalert.AssetUnique + " " +
                                                  eventalert.Alertname.Trim();

                                string err = string.Empty;

                                var success = row.Protocol == AlertProtocol.SMTP ? SendMailSMTP(row, message, _scanConfig.CredentialEncryption, out err) : SendMailEWS(row, message, _scanConfig.CredentialEncryption, out err);

                                // A send failure is only written to the log; the alert has already
                                // left the queue and is not queued again.
                                if (!success)
                                {
                                    Logging.Info("Error during event alert mailing: " + err);
                                }
                            }
                        }
                    }
                    catch (Exception ww)
                    {
                        DbLogging.LogToDB(ScanningErrorType.Error, ww.Message,
                            _scanConfig.ThisServer);
                    }
                }

                Thread.Sleep(1000);
            }
        }
        catch (Exception exception)
        {
            // Reached only by failures outside the per-alert try, such as in the queue itself; any
            // remaining alerts wait for the next call.
            DbLogging.LogToDB(ScanningErrorType.Error, exception.Message, _scanConfig.ThisServer);
        }
    }

    /// <summary>
    /// Shortens a DOMAIN\NAME value to the part after the first backslash, with a capital first
    /// letter: "CORP\WS01" gives "Ws01". A value without a backslash comes back unchanged, blank
    /// input gives an empty string, and "CORP\" gives "Unknown" through FixCapitals.
    /// </summary>
    private static string GetUserOrdOrIpOrMacAddress(string assetunique)
    {
        if (string.IsNullOrWhiteSpace(assetunique))
        {
            return string.Empty;
        }

        string returnvalue;

        if (assetunique.Contains(@"\"))
        {
            try
            {
                returnvalue = FixCapitals(assetunique.Split('\\')[1]);
            }
            catch
            {
                returnvalue = assetunique;
            }
        }
        else
        {
            return assetunique;
        }

        return returnvalue;
    }

    /// <summary>
    /// Upper-cases the first character and lower-cases the rest with invariant rules: "LAPTOP-07"
    /// gives "Laptop-07". Null, empty or whitespace-only text becomes "Unknown".
    /// </summary>
    private static string FixCapitals(string text)
    {
        if (!string.IsNullOrWhiteSpace(text))
        {
            return MyStrings.Left(text, 1).ToUpperInvariant() +
                   text.Substring(1).ToLowerInvariant();
        }

        return "Unknown";
    }

    #endregion

    /// <summary>
    /// Manages sending reports and updating database
    /// </summary>
    private void TsysMailSendStatus(IDbConnection conn, TsysMailConfigCachedRow mailConfigRow, TsysReportsCachedRow reportRow,
        TsysMailGroupsCachedRow mailGroupsRow, DataTable dataTable)
    {
        // On every return from the try below, the finally block writes LastAlert, SendNow = 0 and
        // errmessage to the report row, so each early return first sets errmessage; an empty
        // string marks success.
        string subject;
        var message = new MailMessage();

        // none selected, none sent
        if (reportRow.ExportType == null || reportRow.AlertType == null)
        {
            // This return comes before the try, so the report row is not updated on this path.
            return;
        }

        var reportType = reportRow.ExportType.Value;
        var alertType = reportRow.AlertType.Value;

        // when exporting an HTML body to a file just change to Excel

        if (reportType == TsysReportsCachedRow.ExportTypes.HTML &&
            alertType == TsysReportsCachedRow.AlertTypes.CSVattachment)
        {
            reportType = TsysReportsCachedRow.ExportTypes.Excel;
        }

        // remove columns which should not be sent with report
        if (dataTable.Columns.Contains("AssetID"))
        {
            dataTable.Columns.Remove("AssetID");
        }

        if (dataTable.Columns.Contains("icon"))
        {
            dataTable.Columns.Remove("icon");
        }

        if (dataTable.Columns.Contains("foregroundcolor"))
        {
            dataTable.Columns.Remove("foregroundcolor");
        }

        if (dataTable.Columns.Contains("thestate"))
        {
            dataTable.Columns.Remove("thestate");
        }

        // strip the assetname
        if (dataTable.Columns.Contains("Assetunique"))
        {
            foreach (DataRow row in dataTable.Rows)
            {
                // A null or non-string value becomes "Unknown". "CORP\WS01" splits into two parts
                // and keeps "WS01"; a value without a backslash keeps its only part. FixCapitals
                // then gives "Ws01".
                string[] assetnamearray = (row["Assetunique"] as string ?? "Unknown").Split('\\');

                string assetname = assetnamearray.Length > 1 ? assetnamearray[1] : assetnamearray[0];

                assetname = FixCapitals(assetname);

                row["Assetunique"] = assetname;
            }

            // The column is renamed after its values are shortened, so the export shows an
            // Assetname header.
            dataTable.Columns["Assetunique"].ColumnName = "Assetname";
        }

        string errmessage = string.Empty;

        try
        {

            // The title, made fit for a file name, names the export file; a blank result falls
            // back to the report ID.
            subject = reportRow.Title.FixFilename();

            if (string.IsNullOrWhiteSpace(subject))
            {
                subject = reportRow.ID.FixFilename();
            }

            var filepath = String.Empty;

            // create the filename

            if (alertType == TsysReportsCachedRow.AlertTypes.CSVattachment)
            {
                // CSV-attachment exports are kept under the application's export folder; every
                // other alert type writes to the temp folder, and the mail path deletes the file
                // after sending.
                filepath = AppDomain.CurrentDomain.BaseDirectory + "export\\";

                if (reportRow.Overwrite == null || reportRow.Overwrite.Value)
                // not numbered and overwrite
                {
                    filepath += subject;
                }
                else // numbered
                {
                    // Numbered mode uses one folder per database date, named yyyyMMdd and created
                    // on demand, and adds a space and the time to the name. A report titled Sales
                    // run at 14:05 becomes export\<yyyyMMdd>/Sales 14-05 plus the extension, so
                    // two runs in the same minute share a name.
                    var datetime = _dateTimeService.GetDatabaseDateTime();

                    filepath += datetime.ToString("yyyyMMdd");

                    if (!Directory.Exists(filepath))
                    {
                        Directory.CreateDirectory(filepath);
                    }

                    filepath += $"/{subject}{datetime.ToString(" HH-mm")}";
                }
            }
            else
            {
                filepath = Path.GetTempPath() + subject;
            }

            // The extension follows the export type; an unmatched type leaves the path without
            // one.
            switch (reportType)
            {
                case TsysReportsCachedRow.ExportTypes.CSV:
                    filepath += ".csv";
                    break;
                case TsysReportsCachedRow.ExportTypes.Excel:
                    filepath += ".xlsx";
                    break;
                case TsysReportsCachedRow.ExportTypes.HTML:
                    filepath += ".html";
                    break;
            }

            var htmlTable = string.Empty;
            // save to Excel, CSV, or HTML
            switch (reportType)
            {
                case TsysReportsCachedRow.ExportTypes.Excel:
                    // Guid columns are retyped to text before the table goes into the workbook.
                    dataTable = ConvertDateColumn(dataTable);
                    var workbook = new ExcelFile();

                    workbook.Worksheets.Add("Report");

                    // Runs only when IndexOf finds a column named AssetUnique; each of its values
                    // is shortened with GetUserOrdOrIpOrMacAddress.
                    if (dataTable.Columns.IndexOf("AssetUnique") != -1)
                    {
                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            dataRow["AssetUnique"] = GetUserOrdOrIpOrMacAddress(dataRow["AssetUnique"].ToString());
                        }
                    }

                    // true writes the column names as a header row starting at A1.
                    workbook.Worksheets[0].InsertDataTable(dataTable, "A1", true);

                    // CalculateMaxUsedColumns gives a count, so indexes run from 0 to count-1. For
                    // 4 columns j is 0 to 3; each column is auto-fitted and its header cell gets a
                    // medium black bottom border.
                    var maxCol = Convert.ToInt32(workbook.Worksheets[0].CalculateMaxUsedColumns());
                    for (var j = 0; j <= maxCol - 1; j++)
                    {
                        workbook.Worksheets[0].Columns[j].AutoFit();
                        workbook.Worksheets[0].Rows[0].Cells[j].Style.Borders.SetBorders(MultipleBorders.Bottom, Color.Black, LineStyle.Medium);
                    }

                    try
                    {
                        workbook.SaveXlsx(filepath);
                    }
                    catch (Exception fileWriteException)
                    {
                        errmessage = fileWriteException.Message;
                        return;
                    }

                    break;

                case TsysReportsCachedRow.ExportTypes.CSV:
                    // Builds a semicolon-separated file with every field in double quotes and CRLF
                    // line ends. Quotes inside non-date fields are doubled, so a"b is written as
                    // "a""b".
                    var csvBuilder = new StringBuilder();

                    try
                    {
                        csvBuilder.Clear();

                        foreach (DataColumn dataColumn in dataTable.Columns)
                        {
                            csvBuilder.AppendFormat("\"{0}\";", dataColumn.ColumnName);
                        }

                        // Drops the trailing semicolon after the last header; skipped when there
                        // are no columns.
                        if (csvBuilder.Length > 0)
                        {
                            csvBuilder.Remove(csvBuilder.Length - 1, 1);
                        }

                        csvBuilder.Append("\r\n");

                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            foreach (DataColumn dataColumn in dataTable.Columns)
                            {
                                // DateTime columns go through FixDbNullNullableDateTime with
                                // default formatting; DBNull or a conversion error both give an
                                // empty quoted field.
                                if (dataColumn.DataType == typeof(DateTime))
                                {
                                    try
                                    {
                                        DateTime? returnedDate = dataRow[dataColumn.ColumnName].FixDbNullNullableDateTime();
                                        if (returnedDate != null)
                                            csvBuilder.AppendFormat("\"{0}\";", returnedDate);
                                        else
                                            csvBuilder.Append("\"\";");
                                    }
                                    catch (Exception)
                                    {
                                        csvBuilder.Append("\"\";");
                                    }

                                }
                                else
                                    csvBuilder.AppendFormat("\"{0}\";",
                                    dataRow[dataColumn.ColumnName].ToString().Replace("\"", "\"\""));
                            }

                            // Removes the row's trailing semicolon before the line break.
                            csvBuilder.Remove(csvBuilder.Length - 1, 1);
                            csvBuilder.Append("\r\n");
                        }

                    }
                    catch (Exception valueFetchException)
                    {
                        errmessage = valueFetchException.Message;
                        return;
                    }

                    try
                    {
                        // UTF8Encoding(true) writes a byte order mark at the start of the file.
                        File.WriteAllText(filepath, csvBuilder.ToString(), new System.Text.UTF8Encoding(true));
                    }
                    catch (Exception fileCreationException)
                    {
                        errmessage = fileCreationException.Message;
                        return;
                    }

                    break;
                case TsysReportsCachedRow.ExportTypes.HTML:

                    //create html table to put in the message body
                    htmlTable = "<br/><br/><br/>";

                    htmlTable += "Requested report: ";

                    htmlTable += "<br/><br/>";

                    htmlTable += @"<table>";

                    htmlTable += @"<tr style='padding-bottom:5px; border-bottom: 1px solid;' >";

                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        htmlTable += "<th>" + dataColumn + "</th>";
                    }

                    htmlTable += "</tr>";

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        htmlTable += "<tr>";

                        // Cells follow ItemArray order, which matches the column order of the
                        // header row; values go through ToString, so DBNull gives an empty cell.
                        foreach (object objectString in dataRow.ItemArray)
                        {
                            htmlTable += "<td style='padding-left: 7px;' >";

                            htmlTable += objectString.ToString();

                            htmlTable += "</td>";
                        }

                        htmlTable += "</tr>";
                    }

                    break;
            }

            // Only Mail alerts send anything; other alert types, such as a CSV attachment kept in
            // the export folder, stop after writing the file.
            if (reportRow.AlertType == TsysReportsCachedRow.AlertTypes.Mail)
            {
                // send email
                try
                {
                    // Every mail group member goes to Bcc. Any exception while building or sending
                    // this message is reported with an "E-mail group missing" prefix by the catch
                    // below.
                    foreach (string address in mailGroupsRow.Members)
                    {
                        message.Bcc.Add(address);
                    }

                    message.From.Add(new MailAddress(mailConfigRow.SmtpFrom, mailConfigRow.SmtpFromDisplay));

                    message.BodyHtml =
                        "<font size=\"2\" face=\"Verdana\"><b>" + reportRow.Title + "</b><br><br>";

                    message.BodyHtml = message.BodyHtml + "In total " + dataTable.Rows.Count +
                                       " results.<br>";

                    message.BodyHtml = message.BodyHtml + "<br>";
                    message.BodyHtml = message.BodyHtml +
                                       "<i>This message was automatically sent by the Contoso alert reporting engine.<br>";
                    message.BodyHtml = message.BodyHtml +
                                       "Replies to this address are not monitored.</i></font><br>";
                    message.Subject = "[REP] " + reportRow.Title;

                    // HTML reports go inline in the body; CSV and Excel files are attached from
                    // filepath.
                    if (reportType == TsysReportsCachedRow.ExportTypes.HTML)
                    {
                        message.BodyHtml = message.BodyHtml + htmlTable;
                    }
                    else
                    {
                        message.Attachments.Add(new Rebex.Mail.Attachment(filepath));
                    }

                    string err;
                    var success = mailConfigRow.Protocol == AlertProtocol.SMTP ? SendMailSMTP(mailConfigRow, message, _scanConfig.CredentialEncryption, out err) : SendMailEWS(mailConfigRow, message, _scanConfig.CredentialEncryption, out err);

                    if (!success)
                    {
                        errmessage = "The E-mail server has not been configured correctly: " + err;
                        return;
                    }
                }
                catch (Exception mailingFailException)
                {
                    // error sending email
                    errmessage = "E-mail group missing: " + mailingFailException.Message;
                    Logging.DBG(mailingFailException, "Error during report export of alert mailing");
                    return;
                }

                // delete file from temp directory, we don't need it anymore
                try
                {
                    // The file is deleted only after a successful send; the File.Exists check
                    // skips HTML reports, which never wrote a file.
                    if (filepath != string.Empty && File.Exists(filepath))
                    {
                        File.Delete(filepath);
                    }
                }
                catch (Exception fileDeletionException)
                {
                    errmessage = "Error deleting file: " + filepath + " Message: " + fileDeletionException.Message;
                    return;
                }
            }

            errmessage = string.Empty;
            return;
        }
        catch (Exception updateException)
        {
            errmessage = updateException.Message;
            return;
        }
        finally
        {
            // Runs on every exit from the try, success or error. It stamps LastAlert, clears
            // SendNow and stores errmessage, which is empty on success; ErrorDate is set to NULL
            // here.
            _db.ExecuteNonQuery(conn, @"update tsysreports set Sendnow=0, LastAlert=" + _scanConfig.SqlRepository.GetCurrentDateSql + ", ExportError=@ExportError, ErrorDate=NULL where Reportquery=@reportquery",
                _db.NewDBParameter("@reportquery", reportRow.ID),
                _db.NewDBParameter("@ExportError", errmessage));
        }
    }

    /// <summary>
    /// Returns a copy of the table in which each Guid column has type string; a table without Guid
    /// columns is returned as it is. Clone copies only the schema, and the types are changed while
    /// the copy is still empty, since DataColumn refuses a type change once it holds data.
    /// ImportRow then brings each row over, and the Guid values become text.
    /// </summary>
    private DataTable ConvertDateColumn(DataTable dtOriginal)
    {
        var toBeConverted = new List<string>();
        foreach (DataColumn column in dtOriginal.Columns)
        {
            if (column.DataType == GuidType)
            {
                toBeConverted.Add(column.ColumnName);
            }
        }
        if (toBeConverted.Any())
        {
            using (DataTable dtNew = dtOriginal.Clone())
            {
                foreach (var colName in toBeConverted)
                {
                    dtNew.Columns[colName].DataType = StringType;
                }

                foreach (DataRow row in dtOriginal.Rows)
                {
                    dtNew.ImportRow(row);
                }

                dtOriginal = dtNew;
            };
        }
        return dtOriginal;
    }

    /// <summary>
    /// Sends email through SMTP
    /// </summary>
    /// <param name="mailConfigRow">The cached DB email config row with info on how to send</param>
    /// <param name="message">The email to send</param>
    /// <param name="encoder">DI reference of encoder class</param>
    /// <param name="error">The error we get when sending fails</param>
    private static bool SendMailSMTP(TsysMailConfigCachedRow mailConfigRow, MailMessage message, IPasswordEncoder encoder, out string error)
    {
        // Only one retry is made, on a fresh Smtp instance, and only when the exception text is
        // exactly "Timeout exceeded."; any other SmtpException message, or the retry's own
        // failure, is returned as the error. The first connection is disconnected in finally on
        // every path.
        using var smtp = new Smtp();
        try
        {
            // As an out parameter, error needs a value on every path; the empty string means
            // success.
            error = string.Empty;

            ConnectAndSend(smtp, mailConfigRow, message, encoder);
        }
        catch (SmtpException ex)
        {
            try
            {
                if (ex.Message == @"Timeout exceeded.")
                {
                    using var retry = new Smtp();

                    ConnectAndSend(retry, mailConfigRow, message, encoder);
                    retry.Disconnect();

                    error = string.Empty;
                    return true;
                }

                error = ex.Message;
                return false;
            }
            // The retry connects and logs in anew, so it can fail in every way the first attempt can.
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }
        catch (Exception ex)
        {
            error = ex.Message;

            return false;
        }
        finally
        {
            smtp.Disconnect();
        }

        return true;
    }

    /// <summary>
    /// Connects to the configured SMTP server, logs in when it asks for authentication and sends the message.
    /// </summary>
    private static void ConnectAndSend(Smtp smtp, TsysMailConfigCachedRow mailConfigRow, MailMessage message, IPasswordEncoder encoder)
    {
        // Port and security mode come from the configuration row; GetSslMode turns the stored
        // number into the library's SslMode.
        smtp.Connect(mailConfigRow.SmtpServer, mailConfigRow.SmtpPort, GetSslMode(mailConfigRow.SmtpSsl));

        if (mailConfigRow.SmtpAuthenticate)
        {
            // The stored password is held as a SecureString. It is turned into a string and
            // decoded with its key hash, and only when authentication is on.
            smtp.Login(mailConfigRow.SmtpUsername, encoder.DecodePassword(mailConfigRow.SmtpPassword.SecureStringToString(), mailConfigRow.SmtpPasswordKeyHash));
        }

        smtp.Send(message);
    }

    /// <summary>
    /// Sends email through EWS
    /// </summary>
    /// <param name="mailConfigRow">The cached DB email config row with info on how to send</param>
    /// <param name="error">The error we get when sending fails</param>
    /// <param name="encoder">DI reference of encoder class</param>
    /// <param name="message">The email to send</param>
    private static bool SendMailEWS(TsysMailConfigCachedRow mailConfigRow, MailMessage message, IPasswordEncoder encoder, out string error)
    {
        using var ews = new Ews();
        try
        {
            error = string.Empty;

            // The SmtpServer value serves as the EWS server address; the port and SSL settings
            // from the row are not used on this path.
            ews.Connect(mailConfigRow.SmtpServer);

            if (mailConfigRow.SmtpAuthenticate)
            {
                ews.Login(mailConfigRow.SmtpUsername, encoder.DecodePassword(mailConfigRow.SmtpPassword.SecureStringToString(), mailConfigRow.SmtpPasswordKeyHash));
            }

            ews.SendMessage(message);
        }
        catch (Exception ex)
        {
            error = ex.Message;

            return false;
        }
        finally
        {
            ews.Disconnect();
        }

        return true;
    }

    /// <summary>
    /// Maps the stored code: 1 gives Explicit (STARTTLS after a plain connect), 2 gives Implicit
    /// (TLS from the first byte), and 0 or any other value gives None.
    /// </summary>
    private static SslMode GetSslMode(int sslMode) => sslMode switch
    {
        1 => SslMode.Explicit,
        2 => SslMode.Implicit,
        _ => SslMode.None
    };
}
