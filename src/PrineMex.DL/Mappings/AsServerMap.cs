/*
 * Maps the AsServer domain type onto the AsServers table, one row per server keyed by its name,
 * entirely through fluent calls made in the constructor. The parameterless constructor forwards to
 * the schema overload with "dbo", so both build the same mapping and differ only in which schema
 * the table lives in. Each Property call ties one member to a column of the same name, gives that
 * column a SQL type through GetDbType, and marks it required (NOT NULL) or optional (nullable),
 * with a maximum length on every string column. Adding a member to AsServer that should persist
 * means adding a matching Property block here.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using System;
using System.Data;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Configuration for AsServer built on the LsEntityTypeConfiguration base; the class has no
    /// fields, and all of its work happens while a constructor runs, so the finished mapping is
    /// fixed once the object exists.
    /// </summary>
    public class AsServerMap : LsEntityTypeConfiguration<AsServer>
    {
        /// <summary>
        /// Chains to the schema constructor, so building the map with no arguments yields the table
        /// dbo.AsServers.
        /// </summary>
        public AsServerMap()
            : this("dbo")
        {
        }

        /// <summary>
        /// The schema string is passed straight to ToTable without any check here, so a null or
        /// empty value is handled, or not, by the base class alone.
        /// </summary>
        public AsServerMap(string schema)
        {
            // Only the schema varies between instances; the table name AsServers is fixed in this
            // call.
            ToTable("AsServers", schema);
            // The key is the server name itself rather than a generated number, so two rows can
            // never share a Servername, and identifying a server differently means changing its
            // key value.
            HasKey(s => s.Servername);

            // As the key, Servername must be NOT NULL and is capped at 60 Unicode characters; a
            // name of 61 characters exceeds the declared column length.
            Property(t => t.Servername)
                .HasColumnName("Servername")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .IsRequired()
                .HasMaxLength(60);

            // The first of many Bit flags marked required: each row must store an explicit true or
            // false, never null, for every such flag.
            Property(t => t.ActiveScanning)
                .HasColumnName("ActiveScanning")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Listenport)
                .HasColumnName("Listenport")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            // Thread counts are plain required Int columns; the mapping sets no lower or upper
            // bound, so any 32-bit value, including zero or a negative number, fits the column.
            Property(t => t.ConcurrentThreads)
                .HasColumnName("ConcurrentThreads")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.IpScanThreads)
                .HasColumnName("IpScanThreads")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.RmadComp)
                .HasColumnName("RmadComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.NaadComp)
                .HasColumnName("NaadComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.RmadUser)
                .HasColumnName("RmadUser")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Makeactive)
                .HasColumnName("Makeactive")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // DelHist is a flag stored separately from its day count DelHistDays just below; the
            // same flag-plus-days pairing repeats for DelComp and NaComp.
            Property(t => t.DelHist)
                .HasColumnName("DelHist")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // The retention counts from DelHistDays through DelSysLogDays use SqlDbType.Int, while
            // most later day counts use SmallInt, so the allowed range differs between otherwise
            // similar columns.
            Property(t => t.DelHistDays)
                .HasColumnName("DelHistDays")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.DelComp)
                .HasColumnName("DelComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.DelCompDays)
                .HasColumnName("DelCompDays")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.NaComp)
                .HasColumnName("NaComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.NaCompDays)
                .HasColumnName("NaCompDays")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.DelEventDays)
                .HasColumnName("DelEventDays")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.DelSysLogDays)
                .HasColumnName("DelSysLogDays")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            Property(t => t.RefRadComp)
                .HasColumnName("RefRadComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.RefRadUsers)
                .HasColumnName("RefRadUsers")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.SendAlertreports)
                .HasColumnName("SendAlertreports")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.SendEventAlerts)
                .HasColumnName("SendEventAlerts")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Mailnow)
                .HasColumnName("Mailnow")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.IpScannow)
                .HasColumnName("IpScannow")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // Day1rep to Day7rep are seven parallel required flags, each matched by a DayNtimerep
            // DateTime column further down with the same number.
            Property(t => t.Day1rep)
                .HasColumnName("Day1rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Day2rep)
                .HasColumnName("Day2rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Day3rep)
                .HasColumnName("Day3rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Day4rep)
                .HasColumnName("Day4rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Day5rep)
                .HasColumnName("Day5rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Day6rep)
                .HasColumnName("Day6rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Day7rep)
                .HasColumnName("Day7rep")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // Every DayNtimerep column is required, so a row must hold a time for all seven
            // numbers even where the matching DayNrep flag is false.
            Property(t => t.Day1timerep)
                .HasColumnName("Day1timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.Day2timerep)
                .HasColumnName("Day2timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.Day3timerep)
                .HasColumnName("Day3timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.Day4timerep)
                .HasColumnName("Day4timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.Day5timerep)
                .HasColumnName("Day5timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.Day6timerep)
                .HasColumnName("Day6timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.Day7timerep)
                .HasColumnName("Day7timerep")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            Property(t => t.RmdiUser)
                .HasColumnName("RmdiUser")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.RmdiComp)
                .HasColumnName("RmdiComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.NadiComp)
                .HasColumnName("NadiComp")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.EvInfo)
                .HasColumnName("EvInfo")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.EvSuccess)
                .HasColumnName("EvSuccess")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.EvUptime)
                .HasColumnName("EvUptime")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // SqlDbType.SmallInt is a 16-bit type, so DelUptimeDays holds values only from -32768
            // to 32767; for example 40000 would not fit, while 365 or 3650 would.
            Property(t => t.DelUptimeDays)
                .HasColumnName("DelUptimeDays")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            Property(t => t.EvWarning)
                .HasColumnName("EvWarning")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.EvFailure)
                .HasColumnName("EvFailure")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // Despite lacking a Days suffix, DelLogonInfo is a required SmallInt number, not a Bit
            // flag.
            Property(t => t.DelLogonInfo)
                .HasColumnName("DelLogonInfo")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            Property(t => t.IsDomain)
                .HasColumnName("IsDomain")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // DNSName is the first optional column: rows may leave it null, and a non-null value
            // may be up to 300 Unicode characters.
            Property(t => t.DNSName)
                .HasColumnName("DNSName")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .IsOptional()
                .HasMaxLength(300);

            // SmtpUseSsl and EnableProxy are required flags, whereas the proxy details that follow
            // are all optional, so a row with the proxy switched off can leave them null.
            Property(t => t.SmtpUseSsl)
                .HasColumnName("SmtpUseSsl")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.EnableProxy)
                .HasColumnName("EnableProxy")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // Here HasMaxLength comes before IsOptional, the reverse of DNSName; both calls
            // configure the same property, and the same pairing appears in the other proxy
            // columns.
            Property(t => t.ProxyName)
                .HasColumnName("ProxyName")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .HasMaxLength(100)
                .IsOptional();

            // ProxyPort is an optional SmallInt, so unlike the required numeric settings it may be
            // null.
            Property(t => t.ProxyPort)
                .HasColumnName("ProxyPort")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsOptional();

            // EnableProxyAuth is a required flag; the login, password and domain columns beneath
            // it are each optional and nullable independently of it.
            Property(t => t.EnableProxyAuth)
                .HasColumnName("EnableProxyAuth")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.EnableWarrantyScanning)
                .HasColumnName("EnableWarrantyScanning")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.ProxyLogin)
                .HasColumnName("ProxyLogin")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .HasMaxLength(255)
                .IsOptional();

            // ProxyPassword allows up to 1000 Unicode characters, far more than the 255 allowed
            // for ProxyLogin and ProxyDomain.
            Property(t => t.ProxyPassword)
                .HasColumnName("ProxyPassword")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .HasMaxLength(1000)
                .IsOptional();

            Property(t => t.ProxyDomain)
                .HasColumnName("ProxyDomain")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .HasMaxLength(255)
                .IsOptional();

            // ProxyPasswordKeyHash is a separate optional SmallInt column, so it can be null
            // whether or not ProxyPassword holds a value.
            Property(t => t.ProxyPasswordKeyHash)
                .HasColumnName("ProxyPasswordKeyHash")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsOptional();

            // CurrentUser is one of the few required strings besides the key, capped at 500
            // Unicode characters.
            Property(t => t.CurrentUser)
                .HasColumnName("CurrentUser")
                .HasColumnType(GetDbType(SqlDbType.NVarChar))
                .IsRequired()
                .HasMaxLength(500);

            Property(t => t.RenamedComputerDetection)
                .HasColumnName("RenamedComputerDetection")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();
                     
            // LastActiveScan is required and typed SqlDbType.DateTime, whose range runs from the
            // year 1753 to 9999, so every row needs a date inside that span.
            Property(t => t.LastActiveScan)
                .HasColumnName("LastActiveScan")
                .HasColumnType(GetDbType(SqlDbType.DateTime))
                .IsRequired();

            // DelDeploymentLogDays returns to Int, so this count, like the earlier DelHistDays
            // group, is not limited to the 16-bit SmallInt range of its neighbours.
            Property(t => t.DelDeploymentLogDays)
                .HasColumnName("DelDeploymentLogDays")
                .HasColumnType(GetDbType(SqlDbType.Int))
                .IsRequired();

            // From ScanHistoryDays through DelHyperVLogsDays the day counts are required SmallInt
            // columns, each capped at 32767.
            Property(t => t.ScanHistoryDays)
                .HasColumnName("ScanHistoryDays")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            Property(t => t.DelWindowsClusterLogsDays)
                .HasColumnName("DelWindowsClusterLogsDays")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            Property(t => t.DelHyperVLogsDays)
                .HasColumnName("DelHyperVLogsDays")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            // The max and min rescan times and the interval are three independent required
            // SmallInt columns; nothing in this mapping makes the minimum lower than the maximum.
            Property(t => t.ActiveScanningMaxRescanTime)
                .HasColumnName("ActiveScanningMaxRescanTime")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            Property(t => t.ActiveScanningMinRescanTime)
                .HasColumnName("ActiveScanningMinRescanTime")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            Property(t => t.ActiveScanningInterval)
                .HasColumnName("ActiveScanningInterval")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            // ClearQueue is another required flag; like Mailnow and IpScannow above, the mapping
            // stores only its true or false value.
            Property(t => t.ClearQueue)
                .HasColumnName("ClearQueue")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            // Mailserver is mapped as a Bit flag, not as a text column, so it carries only true or
            // false.
            Property(t => t.Mailserver)
                .HasColumnName("Mailserver")
                .HasColumnType(GetDbType(SqlDbType.Bit))
                .IsRequired();

            Property(t => t.Delconfigurationlogdays)
                .HasColumnName("Delconfigurationlogdays")
                .HasColumnType(GetDbType(SqlDbType.SmallInt))
                .IsRequired();

            // These lines are indented slightly differently from the blocks above, but the call
            // chain is the same: name, type, then required.
            Property(t => t.Delloginlogdays)
               .HasColumnName("Delloginlogdays")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            // ProxyTimeout is required even though ProxyName and ProxyPort are optional, so a row
            // must store a timeout whether or not a proxy is configured.
            Property(t => t.ProxyTimeout)
               .HasColumnName("ProxyTimeout")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            Property(t => t.DoFallbackScanning)
               .HasColumnName("DoFallbackScanning")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // IsPerformanceCounterTargetCreated and IsAssetRadarCompatible are required flags,
            // unlike IsAssetRadarEnabled below.
            Property(t => t.IsPerformanceCounterTargetCreated)
               .HasColumnName("IsPerformanceCounterTargetCreated")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.IsAssetRadarCompatible)
               .HasColumnName("IsAssetRadarCompatible")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // Although named like a flag, IsAssetRadarEnabled is stored as SmallInt rather than
            // Bit, so the column can hold values other than 0 and 1 and readers should not assume
            // only two states.
            Property(t => t.IsAssetRadarEnabled)
               .HasColumnName("IsAssetRadarEnabled")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            // Optional DateTime, so the column stays null until a value is set, unlike the
            // required LastActiveScan.
            Property(t => t.AssetRadarCompatibleLastScanned)
               .HasColumnName("AssetRadarCompatibleLastScanned")
               .HasColumnType(GetDbType(SqlDbType.DateTime))
               .IsOptional();

            // InstallAssetRadarDriverNow and CheckAssetRadarCompatibilityNow are required flags;
            // the mapping gives them no default, so inserts must supply a value.
            Property(t => t.InstallAssetRadarDriverNow)
               .HasColumnName("InstallAssetRadarDriverNow")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.CheckAssetRadarCompatibilityNow)
               .HasColumnName("CheckAssetRadarCompatibilityNow")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.DelAssetRadarComp)
               .HasColumnName("DelAssetRadarComp")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // DelAssetRadarCompUnknownOnly is a required flag of its own, stored beside
            // DelAssetRadarComp rather than combined with it.
            Property(t => t.DelAssetRadarCompUnknownOnly)
               .HasColumnName("DelAssetRadarCompUnknownOnly")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // Both AssetRadar day counts are SmallInt, limited to 32767 like the other SmallInt
            // retention columns.
            Property(t => t.DelAssetRadarLogDays)
               .HasColumnName("DelAssetRadarLogDays")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            Property(t => t.DelAssetRadarDays)
               .HasColumnName("DelAssetRadarDays")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            // EnableAssetRecognition is an optional Bit, so it can hold three states: true, false
            // or null.
            Property(t => t.EnableAssetRecognition)
               .HasColumnName("EnableAssetRecognition")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsOptional();

            // SaddComp, SaddUser and ScanLastLogon return to the pattern of required flags.
            Property(t => t.SaddComp)
               .HasColumnName("SaddComp")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.SaddUser)
               .HasColumnName("SaddUser")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.ScanLastLogon)
               .HasColumnName("ScanLastLogon")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // DelSccmComp is a flag while DelSccmDataDays below is its SmallInt day count, another
            // flag-plus-number pairing.
            Property(t => t.DelSccmComp)
               .HasColumnName("DelSccmComp")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.DelSccmDataDays)
               .HasColumnName("DelSccmDataDays")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            // DelPerformanceCounterDays is required SmallInt, so zero is allowed by the column but
            // null is not.
            Property(t => t.DelPerformanceCounterDays)
               .HasColumnName("DelPerformanceCounterDays")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            // MaxDeploymentThreads is an optional SmallInt, unlike the required Int thread counts
            // ConcurrentThreads and IpScanThreads near the top.
            Property(t => t.MaxDeploymentThreads)
               .HasColumnName("MaxDeploymentThreads")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsOptional();

            // CloudId is an optional Unicode string of up to 128 characters.
            Property(t => t.CloudId)
               .HasColumnName("CloudId")
               .HasColumnType(GetDbType(SqlDbType.NVarChar))
               .IsOptional()
               .HasMaxLength(128);

            // Version is the only VarChar column here; it is non-Unicode, unlike every other
            // string column, which uses NVarChar, and is capped at 50 characters.
            Property(t => t.Version)
               .HasColumnName("Version")
               .HasColumnType(GetDbType(SqlDbType.VarChar))
               .IsOptional()
               .HasMaxLength(50);

            // The installation time frame is stored as two separate optional DateTime columns; the
            // mapping does not link them, so either may be null alone and the start is not forced
            // before the end.
            Property(t => t.AvailableUpdateInstallationTimeFrameStart)
               .HasColumnName("AvailableUpdateInstallationTimeFrameStart")
               .HasColumnType(GetDbType(SqlDbType.DateTime))
               .IsOptional();

            Property(t => t.AvailableUpdateInstallationTimeFrameEnd)
               .HasColumnName("AvailableUpdateInstallationTimeFrameEnd")
               .HasColumnType(GetDbType(SqlDbType.DateTime))
               .IsOptional();

            // IsAutoUpdateFetcher begins a group of required auto-update flags that continues
            // through IsFetcherCheckingForUpdates.
            Property(t => t.IsAutoUpdateFetcher)
               .HasColumnName("IsAutoUpdateFetcher")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // AutoUpdateType is a required SmallInt, so it holds a number rather than a true or
            // false flag.
            Property(t => t.AutoUpdateType)
               .HasColumnName("AutoUpdateType")
               .HasColumnType(GetDbType(SqlDbType.SmallInt))
               .IsRequired();

            Property(t => t.IsAutoUpdateTriggeredByUser)
               .HasColumnName("IsAutoUpdateTriggeredByUser")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.IsCheckForUpdatesTriggeredByUser)
               .HasColumnName("IsCheckForUpdatesTriggeredByUser")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.IsAutoUpdateInstalling)
               .HasColumnName("IsAutoUpdateInstalling")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // LastTimeCheckedForUpdates is optional, so it can remain null, while the surrounding
            // auto-update flags are all required.
            Property(t => t.LastTimeCheckedForUpdates)
               .HasColumnName("LastTimeCheckedForUpdates")
               .HasColumnType(GetDbType(SqlDbType.DateTime))
               .IsOptional();

            Property(t => t.TriggerAutoUpdateJobs)
               .HasColumnName("TriggerAutoUpdateJobs")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            Property(t => t.IsFetcherCheckingForUpdates)
               .HasColumnName("IsFetcherCheckingForUpdates")
               .HasColumnType(GetDbType(SqlDbType.Bit))
               .IsRequired();

            // The last mapped member, an optional Unicode message of up to 500 characters; as with
            // the other strings, a longer value exceeds the declared column length.
            Property(t => t.AutoUpdateFeedbackMessage)
               .HasColumnName("AutoUpdateFeedbackMessage")
               .HasColumnType(GetDbType(SqlDbType.NVarChar))
               .HasMaxLength(500)
               .IsOptional();
        }
    }
}
