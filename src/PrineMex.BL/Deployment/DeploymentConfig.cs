/*
 * Writes the failure, start and end records of package deployments to the database, and prepares
 * target computers for a deploy over WMI and file shares. NoAssets and NoAssetId log a failed
 * packagelog row when a package has no targets. StartDeploymentLog and WriteDeploymentLog store a
 * filled DeploymentLogging. UpdatePackageExecution and EndDeployment close out a schedule run and
 * release this server's claim on it. ServiceCheck records and stops the deployer service on a
 * target, and ServiceReset later restores what it recorded, so the two must run on the same
 * package object in that order.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;

#endregion

namespace PrineMex.BL.Deployment
{
    /// <summary>
    /// Holds only static members and no fields; every method receives its database, scan
    /// configuration and other services as parameters, so no state is kept between calls.
    /// </summary>
    public class DeploymentConfig
    {
        #region Errorcode enum

        /// <summary>
        /// NoAssets and NoAssetId write Error, cast to int as -1, into packagelog's errorcode
        /// column.
        /// </summary>
        public enum Errorcode
        {
            Error = -1,
            NoError = 0
        }

        #endregion

        #region Nested type: Type

        /// <summary>
        /// Values go into the typeid column of the log tables; NoAssets and NoAssetId always pass
        /// Type.Receive, while StartDeploymentLog and WriteDeploymentLog pass whatever TypeID the
        /// caller put on the DeploymentLogging.
        /// </summary>
        public enum Type
        {
            Send = 1,
            Receive = 2,
            // How a deployment was started, as its log entries record it.
            Service = 3,
            Scheduled = 4
        }

        #endregion

        public static int CompareVersions(string strA, string strB)
        {
            var a = new Version(strA.Replace(',', '.'));
            var b = new Version(strB.Replace(',', '.'));

            return a.CompareTo(b);
        }

        public static void NoAssets(DeploymentPackage package, IDB db, IScanConfig scanConfig)
        {
            // The invariant culture is not restored, so it stays set on the calling thread after
            // the method returns.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();

            try
            {
                var errorMsg = string.Empty;

                // LinkType decides which lookup explains the empty target list. A value other than
                // 0, 1, 2 or -1 leaves errorMsg empty, and the packagelog row is still written.
                if (package.LinkType == 0)
                {
                    // Looks up the report's name by its query text; an empty or missing name
                    // selects the "not found" wording, otherwise the name is quoted in the
                    // message.
                    var repQuery = Utils.FixDbNull<string>(db.ExecuteScalar("select name from assettypeselection where query=@reportid", new object[]
                    {
                        db.NewDBParameter("@reportid", Utils.FixDbNull<string>(package.Reportquery))
                    }));
                    // ScheduleName is appended only when it has text; e.g. package "Office" with
                    // schedule "Nightly" ends the message with "\nPackageName:
                    // Office\nScheduleName: Nightly".
                    errorMsg = (string.IsNullOrWhiteSpace(repQuery) ? "Report not found. Please check whether this report exist." : "Report has no assets. Please check whether this report has results. Report: " + repQuery) + "\nPackageName: " + Utils.FixDbNull<string>(package.PackageName) + (string.IsNullOrWhiteSpace(package.ScheduleName) ? string.Empty : "\nScheduleName: " + package.ScheduleName);
                }

                if (package.LinkType == 1)
                {
                    // Same pattern as the report case, but keyed by the package's AssetGroupID
                    // against AssetGroups.
                    var assetGroupName = Utils.FixDbNull<string>(db.ExecuteScalar("select name from AssetGroups where assetgroupid=@AssetGroupID", new object[]
                    {
                        db.NewDBParameter("@AssetGroupID", package.AssetGroupID)
                    }));

                    errorMsg = (string.IsNullOrWhiteSpace(assetGroupName) ? "Assetgroup not found. Please check whether there are assets in this assetgroup." : "Assetgroup has no assets. Assetgroup: " + assetGroupName) + "\nPackageName: " + Utils.FixDbNull<string>(package.PackageName) + (string.IsNullOrWhiteSpace(package.ScheduleName) ? string.Empty : "\nScheduleName: " + package.ScheduleName);
                }

                // No lookup is needed when assets were picked by hand; the message also names the
                // executor.
                if (package.LinkType == 2)
                {
                    errorMsg = "This package has no assets. Please select assets in target tab." + "\nPackageName: " + Utils.FixDbNull<string>(package.PackageName) + (string.IsNullOrWhiteSpace(package.ScheduleName) ? string.Empty : "\nScheduleName: " + package.ScheduleName) + "\nExecutor: " + Utils.FixDbNull<string>(package.Executor) + "\nAssetId not received. Adding 0.";
                }

                // This message replaces any details and carries no package or schedule name.
                if (package.LinkType == -1)
                {
                    errorMsg = "Packages are deleted but schedule wasn't. Will delete.";
                }

                // Writes one failed packagelog row: AssetID is DB null, Success is false,
                // errorcode is -1, LastStepID is 0, type is Receive, and IP address, GUID and
                // version are empty strings.
                db.ExecuteNonQuery("Insert into packagelog(assetid, packageid, success, errorcode, errormessage,packagesteplogid, typeid,servername,ipaddress,guid,version,executor,packagescheduleid,destination, runmode) values (@AssetID, @PackageID, @Success, @ErrorCode, @ErrorMessage, @LastStepID, @Type,@Servername,@Ipaddress,@Guid,@Version,@Executor,@PackageScheduleID,@Destination,@RunMode)", new[]
                {
                    db.NewDBParameter("@AssetID", DBNull.Value),
                    db.NewDBParameter("@PackageID", Utils.FixDbNullInt(package.PackageID)),
                    db.NewDBParameter("@Success", false),
                    db.NewDBParameter("@ErrorCode", (int) Errorcode.Error),
                    db.NewDBParameter("@ErrorMessage", Utils.FixDbNull<string>(errorMsg)),
                    db.NewDBParameter("@LastStepID", 0),
                    db.NewDBParameter("@Type", Type.Receive),
                    db.NewDBParameter("@Servername", scanConfig.ThisServer),
                    db.NewDBParameter("@Ipaddress", string.Empty),
                    db.NewDBParameter("@Guid", string.Empty),
                    db.NewDBParameter("@Version", string.Empty),
                    db.NewDBParameter("@Executor", Utils.FixDbNull<string>(package.Executor)),
                    db.NewDBParameter("@PackageScheduleID", Utils.FixDbNullInt(package.PackageScheduleID)),
                    db.NewDBParameter("@Destination", Utils.FixDbNull<string>(package.Destination)),
                    db.NewDBParameter("@RunMode", Utils.FixDbNullInt(package.ExecutionMode))
                });
            }
            catch (Exception e)
            {
                // Any failure in the lookups or the insert is logged at Info level and swallowed,
                // so the caller carries on and no packagelog row may exist for this case.
                Logging.Info("Error in NoAssets: " + e?.ToString());
            }
        }

        /// <summary>
        /// Writes the same packagelog row as NoAssets, but only the report case (LinkType 0) gets a
        /// message, which adds that the report returned nothing even for this user. For every other
        /// LinkType the row is written with an empty message.
        /// </summary>
        public static void NoAssetId(DeploymentPackage package, IDB db, IScanConfig scanConfig)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();
            try
            {
                var errorMsg = string.Empty;

                if (package.LinkType == 0)
                {
                    // Unlike NoAssets, the report query is passed as is and the scalar is turned
                    // to text with ToString instead of going through FixDbNull.
                    var repQuery = db.ExecuteScalar("select name from assettypeselection where query=@reportid", new object[]
                    {
                        db.NewDBParameter("@reportid", package.Reportquery)
                    }).ToString();
                    errorMsg = (string.IsNullOrWhiteSpace(repQuery) ? "Report not found. Please check whether this report exist." : "Report has no assets. Please check whether this report has results. Report: " + repQuery) + " Not even with this user. Please check whether this report has results, either with admin or this user.\nPackageName: " + package.PackageName + (string.IsNullOrWhiteSpace(package.ScheduleName) ? string.Empty : "\nScheduleName: " + package.ScheduleName);
                }

                db.ExecuteNonQuery("Insert into packagelog(assetid, packageid, success, errorcode, errormessage,packagesteplogid, typeid,servername,ipaddress,guid,version,executor,packagescheduleid,destination, runmode) values (@AssetID, @PackageID, @Success, @ErrorCode, @ErrorMessage, @LastStepID, @Type,@Servername,@Ipaddress,@Guid,@Version,@Executor,@PackageScheduleID,@Destination,@RunMode)", new[]
                {
                    db.NewDBParameter("@AssetID", DBNull.Value),
                    db.NewDBParameter("@PackageID", Utils.FixDbNullInt(package.PackageID)),
                    db.NewDBParameter("@Success", false),
                    db.NewDBParameter("@ErrorCode", (int) Errorcode.Error),
                    db.NewDBParameter("@ErrorMessage", Utils.FixDbNull<string>(errorMsg)),
                    db.NewDBParameter("@LastStepID", 0),
                    db.NewDBParameter("@Type", Type.Receive),
                    db.NewDBParameter("@Servername", scanConfig.ThisServer),
                    db.NewDBParameter("@Ipaddress", string.Empty),
                    db.NewDBParameter("@Guid", string.Empty),
                    db.NewDBParameter("@Version", string.Empty),
                    db.NewDBParameter("@Executor", Utils.FixDbNull<string>(package.Executor)),
                    db.NewDBParameter("@PackageScheduleID", Utils.FixDbNullInt(package.PackageScheduleID)),
                    db.NewDBParameter("@Destination", Utils.FixDbNull<string>(package.Destination)),
                    db.NewDBParameter("@RunMode", Utils.FixDbNullInt(package.ExecutionMode))
                });
            }
            catch (Exception e)
            {
                Logging.Info("Error in NoAssetId: " + e?.ToString());
            }
        }

        /// <summary>
        /// Passes every field of depLog to the database function CreatePackageLog through a select.
        /// There is no try/catch here, so database errors reach the caller.
        /// </summary>
        public static void StartDeploymentLog(DeploymentLogging depLog, IDB db, IScanConfig scanConfig)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();

            db.ExecuteNonQuery("select CreatePackageLog(@AssetID, @PackageID, @Success, @ErrorCode, @ErrorMessage, @LastStepID, @Type,@Servername,@Ipaddress,@Guid,@Version,@Executor,@PackageScheduleID,@Destination,@RunMode)", new[]
            {
                db.NewDBParameter("@AssetID", depLog.AssetID),
                db.NewDBParameter("@ErrorCode", depLog.Errorcode),
                db.NewDBParameter("@ErrorMessage", depLog.Errormessage),
                db.NewDBParameter("@LastStepID", depLog.LastStepID == 0 ? DBNull.Value : depLog.LastStepID),
                db.NewDBParameter("@PackageID", depLog.PackageID),
                db.NewDBParameter("@Type", depLog.TypeID),

                db.NewDBParameter("@Success", depLog.Success),

                db.NewDBParameter("@Servername", depLog.Servername),
                db.NewDBParameter("@Ipaddress", depLog.Ipaddress),
                db.NewDBParameter("@Guid", depLog.Guid),
                db.NewDBParameter("@Version", depLog.Version),
                db.NewDBParameter("@Executor", depLog.Executor),
                db.NewDBParameter("@PackageScheduleID", depLog.PackageScheduleID),
                db.NewDBParameter("@Destination", depLog.Destination),
                db.NewDBParameter("@RunMode", depLog.RunMode)
            });
        }

        /// <summary>
        /// Inserts a row into dataanalysis.DeploymentLog stamped with the date service's database
        /// time taken at the call. Has no try/catch, so errors reach the caller.
        /// </summary>
        public static void WriteDeploymentLog(DeploymentLogging depLog, IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();

            // The "where not exists" guard makes the insert depend on Guid: a second call with the
            // same depLog.Guid writes nothing, so repeating the call does not duplicate the row.
            db.ExecuteNonQuery("Insert into dataanalysis.DeploymentLog(assetid, packageid, success, errorcode, errormessage,packagesteplogid, typeid,createdatetime,servername,ipaddress,version,executor,packagescheduleid,destination, runmode,guid) select @AssetID, @PackageID, @Success, @ErrorCode, @ErrorMessage, @LastStepID, @Type,@CreateDateTime,@Servername,@Ipaddress,@Version,@Executor,@PackageScheduleID,@Destination,@RunMode,@Guid where not exists (select 1 from dataanalysis.DeploymentLog where guid = @Guid)", new[]
            {
                db.NewDBParameter("@AssetID", depLog.AssetID),
                db.NewDBParameter("@ErrorCode", depLog.Errorcode),
                db.NewDBParameter("@ErrorMessage", depLog.Errormessage),
                db.NewDBParameter("@LastStepID", depLog.LastStepID == 0 ? DBNull.Value : depLog.LastStepID),
                db.NewDBParameter("@PackageID", depLog.PackageID),
                db.NewDBParameter("@Type", depLog.TypeID),

                db.NewDBParameter("@CreateDateTime", dateTimeService.GetDatabaseDateTime()),
                db.NewDBParameter("@Success", depLog.Success),

                db.NewDBParameter("@Servername", depLog.Servername),
                db.NewDBParameter("@Ipaddress", depLog.Ipaddress),
                db.NewDBParameter("@Version", depLog.Version),
                db.NewDBParameter("@Executor", depLog.Executor),
                db.NewDBParameter("@PackageScheduleID", depLog.PackageScheduleID),
                db.NewDBParameter("@Destination", depLog.Destination),
                db.NewDBParameter("@RunMode", depLog.RunMode),
                db.NewDBParameter("@Guid", depLog.Guid)
            });
        }

        /// <summary>
        /// Needs an already open connection; EndDeployment opens one before calling. The first
        /// query returns the schedule only when this server currently holds it and it is activated,
        /// and only then is the execution row written and the claim released.
        /// </summary>
        public static void UpdatePackageExecution(IDbConnection sqlConn, DeploymentPackage package, int executed, IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            using (var data = db.ExecuteDataset(sqlConn, "select packagescheduleid from packageschedule where packagescheduleid=@PackageScheduleID and currentserver=@CurrentServer and activated=1", new[]
            {
                db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                db.NewDBParameter("@CurrentServer", scanConfig.ThisServer)
            }))
            {
                // The query returns one row per matching schedule, so the dataset has rows only
                // when this server owns the activated schedule.
                if (data.Rows.Count > 0)
                {
                    // One batch: insert a PackageScheduleExecution row if none exists for the
                    // schedule, otherwise update LastRun and Executed and reset ErrorCount to 0
                    // and NextRun to null. Last, currentserver is cleared to an empty string,
                    // guarded by the same server and activated checks, so another server's claim
                    // is left untouched.
                    db.ExecuteNonQuery(sqlConn, "declare @exists int \nselect @exists=count(PackageScheduleID) from PackageScheduleExecution where PackageScheduleID=@PackageScheduleID\nif(@exists=0)\nbegin\n\t\tinsert into PackageScheduleExecution(PackageScheduleID,LastRun,Executed)values(@PackageScheduleID,@LastRun,@Executed)\nend\nelse\nbegin\n\t\tupdate PackageScheduleExecution set LastRun=@LastRun,ErrorCount=0,NextRun=null,Executed=@Executed where PackageScheduleID=@PackageScheduleID\nend\nupdate packageschedule set currentserver='' where packagescheduleid=@PackageScheduleID and currentserver=@CurrentServer and activated=1", new[]
                    {
                        db.NewDBParameter("@LastRun", package.LastRun == DateTime.MinValue ? dateTimeService.GetDatabaseDateTime() : package.LastRun),
                        db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                        db.NewDBParameter("@Executed", executed),
                        db.NewDBParameter("@CurrentServer", scanConfig.ThisServer)
                    });
                }
                else
                {
                    // When this server does not hold the schedule, only executed == 0 has an
                    // effect: it clears the executed flag on the execution row matching this
                    // schedule, LastRun and server. A nonzero value changes nothing.
                    if (executed == 0)
                    {
                        db.ExecuteNonQuery(sqlConn, "update PackageScheduleExecution set executed = 0 where packagescheduleid = @packagescheduleid and lastrun = @lastrun and server = @currentserver", new[]
                        {
                            db.NewDBParameter("@LastRun", package.LastRun == DateTime.MinValue ? dateTimeService.GetDatabaseDateTime() : package.LastRun),
                            db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                            db.NewDBParameter("@Executed", executed),
                            db.NewDBParameter("@CurrentServer", scanConfig.ThisServer)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Closes out a deployment: marks the schedule executed (executed = 1) through
        /// UpdatePackageExecution on its own connection. For run-now schedules it then clears the
        /// run-now request once enough scan servers have checked it. All errors are logged at Info
        /// level and swallowed.
        /// </summary>
        public static void EndDeployment(DeploymentPackage package, IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();

            try
            {
                // The using block disposes the connection even when an exception skips the
                // CloseConn call below.
                using (var sqlConn = db.NewDbConnection(scanConfig.ConnectionString, 208, "System.Data.SqlClient", "Data Source=SQLSERVER;Initial Catalog=LsAssetData;Integrated Security=True"))
                {
                    db.OpenConn(sqlConn);
                    UpdatePackageExecution(sqlConn, package, 1, db, scanConfig, dateTimeService);
                    // Only run-now packages reach the countrunchecked check; scheduled runs end
                    // after UpdatePackageExecution.
                    if (package.RunNow)
                    {
                        using (var schedule = db.ExecuteDataset(sqlConn, "select \tcountrunchecked,\trunnow from packageschedule where packagescheduleid = @PackageScheduleID", new[]
                        {
                            db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID)
                        }))
                        {
                            // countrunchecked is compared with the number of enabled
                            // scanconfiguration rows of scantype 4; e.g. 3 checked against 3
                            // enabled resets the flags, 2 against 3 leaves them. Because &&
                            // short-circuits, the count query runs only when the schedule row
                            // exists.
                            if (schedule.Rows.Count > 0 && Utils.FixDbNullInt(schedule.Rows[0]["countrunchecked"]) >= Utils.FixDbNullInt(db.ExecuteScalar(sqlConn, "select count(*) from scanconfiguration where enabled = 1 and scantype = 4")))
                            {
                                // Visible packages: runnow and countrunchecked go to 0 and
                                // currentserver to null, with no server or activated check. Other
                                // packages also get nextrun cleared, currentserver is set to this
                                // server's own name, and the update applies only while this server
                                // holds the activated schedule.
                                if (package.IsVisible)
                                    db.ExecuteNonQuery(sqlConn, "update packageschedule set runnow = 0, countrunchecked = 0, currentserver = @CurrentServer where packagescheduleid=@PackageScheduleID", new[]
                                    {
                                        db.NewDBParameter("@CurrentServer", DBNull.Value),
                                        db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID)
                                    });
                                else
                                    db.ExecuteNonQuery(sqlConn, "update packageschedule set nextrun=null, runnow = 0, countrunchecked =0, currentserver = @CurrentServer where packagescheduleid=@PackageScheduleID and currentserver=@CurrentServer and activated = 1", new[]
                                    {
                                        db.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                                        db.NewDBParameter("@CurrentServer", scanConfig.ThisServer)
                                    });
                            }
                        }
                    }

                    // Closed explicitly on the normal path; the using block still disposes the
                    // connection afterwards.
                    db.CloseConn(sqlConn);
                }
            }
            catch (Exception e)
            {
                Logging.Info("Error in EndDeployment: " + e?.ToString());
            }
        }

        /// <summary>
        /// Returns false when packageList already holds an entry with the same PackageID, the same
        /// asset and the same ScheduleID, and true otherwise, including for an empty list. IDs are
        /// compared as ToString text, so values whose text matches count as equal. Any exception
        /// while scanning, such as from a null ThisAsset, also returns false, the same answer as
        /// for a duplicate.
        /// </summary>
        public static bool CheckListBool(List<DeploymentPackage> packageList, DeploymentPackage package)
        {
            try
            {
                foreach (var deploymentPackage in packageList)
                {
                    if (deploymentPackage.PackageID.ToString() == package.PackageID.ToString() && deploymentPackage.ThisAsset.AssetID == package.ThisAsset.AssetID)
                    {
                        if (deploymentPackage.ScheduleID.ToString() == package.ScheduleID.ToString())
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds package to packageList unless an entry with the same asset and PackageID is already
        /// in scanConfig.PackageProcessList or in packageList; unlike CheckListBool, ScheduleID
        /// plays no part. Exceptions are swallowed, so a failure before Add leaves the list
        /// unchanged without any sign to the caller.
        /// </summary>
        public static void CheckList(List<DeploymentPackage> packageList, DeploymentPackage package, IScanConfig scanConfig)
        {
            try
            {
                if (scanConfig.PackageProcessList.Any(deploymentPackage => (deploymentPackage.ThisAsset.AssetID == package.ThisAsset.AssetID) && (deploymentPackage.PackageID == package.PackageID)))
                {
                    return;
                }

                if (packageList.Any(deploymentPackage => (deploymentPackage.ThisAsset.AssetID == package.ThisAsset.AssetID) && (deploymentPackage.PackageID == package.PackageID)))
                {
                    return;
                }

                packageList.Add(package);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Connects to the target over WMI, records the deployer service's StartMode and State on
        /// package, then disables and stops it. ServiceReset reads those recorded values later, so
        /// this must run first on the same package. Returns false and marks Deplog failed on error,
        /// and true otherwise, including when no such service exists on the target.
        /// </summary>
        public static bool ServiceCheck(DeploymentPackage package, DeploymentLogging Deplog, IScanConfig scanConfig)
        {
            var actionMessage = string.Empty;
            ManagementBaseObject inputParameters = null;
            ManagementScope conn = null;

            try
            {
                actionMessage = "stopping";
                // The scope points at the target's ROOT\Cimv2 namespace and authenticates with the
                // asset's connection options.
                conn = new ManagementScope(@"\\" + package.ThisAsset.ScanDestination + @"\ROOT\Cimv2", package.ThisAsset.Options);
                conn.Connect();
                var wmiQuery = new ObjectQuery("SELECT * FROM Win32_Service WHERE Name = 'RalvoRix Deployer'");
                using (var searcher = new ManagementObjectSearcher(conn, wmiQuery))
                {
                    foreach (ManagementObject deployerService in searcher.Get())
                    {
                        Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, "Deployer service found");
                        package.ScheduleStartMode = deployerService.Properties["StartMode"].Value.ToString().Trim();

                        // The parameter object is fetched on every pass but used only when the
                        // recorded mode is not already Disabled.
                        inputParameters = deployerService.GetMethodParameters("ChangeStartMode");
                        inputParameters["StartMode"] = "Disabled";
                        // ChangeStartMode is called only when the recorded mode is not already
                        // "Disabled". A failure at that point aborts the whole check.
                        if (package.ScheduleStartMode != "Disabled")
                        {
                            // A non-zero ReturnValue from ChangeStartMode ends the check at once
                            // with false, so the service is then not stopped and its State is not
                            // recorded.
                            using (var outp = deployerService.InvokeMethod("ChangeStartMode", inputParameters, null))
                            {
                                if ((uint) outp.GetPropertyValue("ReturnValue") != 0)
                                {
                                    Deplog.Errormessage = Deplog.Errormessage + "Error " + actionMessage + "service";
                                    Deplog.Success = false;
                                    return false;
                                }
                            }
                        }

                        package.ScheduleState = deployerService.Properties["State"].Value.ToString().Trim();

                        // StopService is invoked without checking its result; the thread then
                        // waits 2 seconds before going on.
                        if (package.ScheduleState != "Stopped")
                        {
                            deployerService.InvokeMethod("StopService", null);
                            Thread.Sleep(2000);
                            Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, "service is stopped");
                        }
                    }
                }

                // The RasPbk pass runs when the target or the scan server is not Vista or later.
                // It reuses the connection opened above and records RegStartMode and RegState on
                // package for ServiceReset.
                if (!package.ThisAsset.IsVistaOrLater || !scanConfig.ScanServerIsVistaOrLater)
                {
                    actionMessage = "stopping";

                    wmiQuery = new ObjectQuery("select * from RasPbk");
                    using (var rasPbkSearcher = new ManagementObjectSearcher(conn, wmiQuery))
                    {
                        foreach (ManagementObject mobject in rasPbkSearcher.Get())
                        {
                            Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, "Service found");
                            package.RegStartMode = mobject["StartMode"].ToString().Trim();

                            inputParameters = mobject.GetMethodParameters("ChangeStartMode");
                            inputParameters["StartMode"] = "Disabled";
                            if (package.RegStartMode == "Disabled")
                            {
                                mobject.InvokeMethod("ChangeStartMode", inputParameters, null);
                            }

                            package.RegState = mobject.Properties["State"].Value.ToString().Trim();
                            // As with the deployer service, a running object is stopped, followed
                            // by a 2-second wait.
                            if (package.RegState != "Stopped")
                            {
                                mobject.InvokeMethod("StopService", null);
                                Thread.Sleep(2000);
                                Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, "service Stopped");
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // actionMessage is always "stopping" in this method, so the log text and the
                // Deplog message both read as a stopping error.
                Logging.Info(package.ThisAsset, exc, "Error " + actionMessage + (" service."));
                Deplog.Errormessage = Deplog.Errormessage + "Error " + actionMessage + "service";
                Deplog.Success = false;
                return false;
            }
            finally
            {
                // Once connected, the username on the scope's options is blanked before the method
                // leaves, on the success, early-return and error paths alike.
                if ((null != conn) && conn.IsConnected)
                {
                    conn.Options.Username = string.Empty;
                }

                // Only the most recently fetched parameter object is disposed here.
                inputParameters?.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Restores what ServiceCheck recorded: the deployer service's state and StartMode and,
        /// when either side is older than Vista, the same for RasPbk. Each half runs only when both
        /// its recorded mode and its recorded state are non-blank, so a package that never went
        /// through ServiceCheck is left alone and true is returned.
        /// </summary>
        public static bool ServiceReset(DeploymentPackage package, DeploymentLogging DepLog, IScanConfig scanConfig)
        {
            var actionMessage = string.Empty;
            ManagementBaseObject inputParameters = null;
            ManagementScope conn = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(package.ScheduleStartMode) && !string.IsNullOrWhiteSpace(package.ScheduleState))
                {
                    actionMessage = "starting";

                    conn = new ManagementScope(@"\\" + package.ThisAsset.ScanDestination + @"\ROOT\Cimv2", package.ThisAsset.Options);
                    conn.Connect();

                    Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, package.ThisAsset, "Setting service starting mode settings to original settings.");

                    var wmiQuery = new ObjectQuery("SELECT * FROM Win32_Service WHERE Name = 'RalvoRix Deployer'");
                    using (var searcher = new ManagementObjectSearcher(conn, wmiQuery))
                    {
                        Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, package.ThisAsset, "Service reset queried");
                        foreach (ManagementObject deployerService in searcher.Get())
                        {
                            // Acts only when the live state differs from the recorded one; e.g.
                            // recorded "Running" with a live "Stopped" leads to StartService.
                            if (package.ScheduleState != deployerService.Properties["State"].Value.ToString().Trim())
                            {
                                // Options: Stopped | Start Pending | Stop Pending | Running | Continue Pending | Pause Pending | Paused | Unknown
                                var state = package.ScheduleState;
                                // A pending state is treated as the state it leads to: Stop
                                // Pending stops, Start Pending starts, Pause Pending pauses and
                                // Continue Pending resumes. "Unknown" or any other text matches no
                                // case, so nothing is invoked.
                                switch (state)
                                {
                                    case "Stopped":
                                    case "Stop Pending":
                                        deployerService.InvokeMethod("StopService", null);
                                        break;
                                    case "Start Pending":
                                    case "Running":
                                        deployerService.InvokeMethod("StartService", null);
                                        break;
                                    case "Pause Pending":
                                    case "Paused":
                                        deployerService.InvokeMethod("PauseService", null);
                                        break;
                                    case "Continue Pending":
                                        deployerService.InvokeMethod("ResumeService", null);
                                        break;
                                }
                            }

                            Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, package.ThisAsset, "Setting service starting");
                            inputParameters = deployerService.GetMethodParameters("ChangeStartMode");
                            inputParameters["StartMode"] = package.ScheduleStartMode;
                            // The live StartMode is compared with Equals against the recorded
                            // string, so ChangeStartMode is called only when they differ; each
                            // object is followed by a 2-second wait.
                            if (!deployerService["StartMode"].Equals(package.ScheduleStartMode))
                            {
                                deployerService.InvokeMethod("ChangeStartMode", inputParameters, null);
                            }

                            Thread.Sleep(2000);
                        }
                    }
                }

                if (!package.ThisAsset.IsVistaOrLater || !scanConfig.ScanServerIsVistaOrLater)
                {
                    actionMessage = "starting";

                    // Same guard as the deployer half: without both recorded RasPbk values nothing
                    // is restored.
                    if (!string.IsNullOrWhiteSpace(package.RegStartMode) && !string.IsNullOrWhiteSpace(package.RegState))
                    {
                        // A new scope replaces any scope from the deployer half, so the finally
                        // block sees only the latest one.
                        conn = new ManagementScope(@"\\" + package.ThisAsset.ScanDestination + @"\ROOT\Cimv2", package.ThisAsset.Options);
                        conn.Connect();
                        var wmiQuery = new ObjectQuery("select * from RasPbk");
                        using (var searcher = new ManagementObjectSearcher(conn, wmiQuery))
                        {
                            foreach (ManagementObject mobject in searcher.Get())
                            {
                                if (mobject.Properties["State"].Value.ToString().Trim() != package.RegState)
                                {
                                    // Options: Stopped | Start Pending | Stop Pending | Running | Continue Pending | Pause Pending | Paused | Unknown
                                    var state = package.RegState;
                                    switch (state)
                                    {
                                        case "Stopped":
                                        case "Stop Pending":
                                            mobject.InvokeMethod("StopService", null);
                                            break;
                                        case "Start Pending":
                                        case "Running":
                                            mobject.InvokeMethod("StartService", null);
                                            break;
                                        case "Pause Pending":
                                        case "Paused":
                                            mobject.InvokeMethod("PauseService", null);
                                            break;
                                        case "Continue Pending":
                                            mobject.InvokeMethod("ResumeService", null);
                                            break;
                                    }
                                }

                                inputParameters = mobject.GetMethodParameters("ChangeStartMode");
                                inputParameters["StartMode"] = package.RegStartMode;
                                // Here the live value is trimmed before being compared with the
                                // recorded RegStartMode.
                                if (mobject["StartMode"].ToString().Trim() != package.RegStartMode)
                                {
                                    mobject.InvokeMethod("ChangeStartMode", inputParameters, null);
                                }

                                Thread.Sleep(2000);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any WMI failure is logged, appended to DepLog's message, marks DepLog failed and
                // returns false; actionMessage is "starting" once either half has begun.
                Logging.Info(package.ThisAsset, exc, "Error " + actionMessage + " service.");
                DepLog.Errormessage = DepLog.Errormessage + "Error " + actionMessage + "service";
                DepLog.Success = false;
                return false;
            }
            finally
            {
                if ((null != conn) && conn.IsConnected)
                {
                    conn.Options.Username = string.Empty;
                }

                if (inputParameters != null)
                {
                    inputParameters.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when the deploy must not go ahead. The first installed product whose
        /// caption contains "RalvoRix Deployer" is enough.
        /// </summary>
        public static bool DeployerPresent(DeploymentPackage package, DeploymentLogging DepLog, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            // The scope is created before the try so the finally block can reach it on every path.
            var conn = new ManagementScope(@"\\" + package.ThisAsset.ScanDestination + @"\ROOT\Cimv2", package.ThisAsset.Options);
            try
            {
                conn.Connect();

                // The LIKE with wildcards on both sides matches any product whose caption contains
                // the deployer name anywhere.
                var wmiQuery = new ObjectQuery("SELECT * FROM Win32_Product WHERE Caption LIKE '%RalvoRix Deployer%'");
                using (var searcher = new ManagementObjectSearcher(conn, wmiQuery))
                {
                    foreach (ManagementObject deployerProduct in searcher.Get())
                    {
                        DepLog.Success = false;
                        DepLog.Errormessage = "Deployer still present";
                        DepLog.DeployerPresent = true;
                        // The package is taken off scanConfig.PackageScheduleList if present, then
                        // queued in DeployerWaitQueue keyed by a tick count five minutes after the
                        // database time; e.g. a database time of 10:00 gives the ticks of 10:05.
                        if (scanConfig.PackageScheduleList.Contains(package))
                        {
                            scanConfig.PackageScheduleList.Remove(package);
                        }

                        scanConfig.DeployerWaitQueue.Add(new KeyValuePair<long, DeploymentPackage>(dateTimeService.GetDatabaseDateTime().AddMinutes(5).Ticks, package));
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // A failed WMI check also returns true and blocks the deploy, but leaves
                // DeployerPresent false and queues nothing, so that flag tells an error apart from
                // a deployer that is still present.
                DepLog.Success = false;
                DepLog.DeployerPresent = false;
                DepLog.Errormessage = "Error checking for package present: " + e.Message;
                Logging.Info(package.ThisAsset, e, "Error checking for package present");
                return true;
            }
            finally
            {
                if ((null != conn) && conn.IsConnected)
                {
                    conn.Options.Username = string.Empty;
                }
            }

            // False is returned only when the query ran and found no matching product.
            return false;
        }

        /// <summary>
        /// Win32Exception turns a Win32 error code into the system's message text; FileTransfer
        /// uses it to make folderConnecter results readable.
        /// </summary>
        public static string FailErrorMsg(int errorValue)
        {
            return new Win32Exception(errorValue).Message;
        }

        /// <summary>
        /// Copies the deployer module file into DeployerServices\Modules under rootPath on the
        /// target's drive share and returns the file version found there. On any failure it returns
        /// an empty string, with depLog marked failed and given the reason. Credentials are tried
        /// in order, and the first that connects decides the result.
        /// </summary>
        public static string FileTransfer(IAsset thisAsset, string rootPath, string localPackageShareFilePath, string fileName, DeploymentLogging depLog, string taget, ICredential customCred, IScanConfig scanConfig, IFolderConnecter folderConnecter)
        {
            var credentials = new List<ICredential>();
            var errorValue = -1;
            var fileVersion = string.Empty;

            // Example: rootPath "C:\Program Files\Tool" with taget "pc01" gives fullDest
            // "\\pc01\C$\Program Files\Tool" and tgtPath "\\pc01\C$"; only the first character of
            // rootPath names the drive share.
            var fullDest = @"\\" + taget + @"\" + rootPath.Replace(':', '$');
            var newFile = fullDest + @"\DeployerServices\Modules\" + fileName;
            var tgtPath = @"\\" + taget + @"\" + rootPath.Substring(0, 1) + "$";

            try
            {
                // Without a custom credential, the asset's credential store is cleared and
                // refilled from the credential manager, and only WMI-and-share credentials are
                // tried; a custom credential is the only one tried.
                if (customCred == null)
                {
                    thisAsset.Credentials.ClearAll();
                    thisAsset.Credentials.AddAll(scanConfig.CredentialManager.GetAllCredentialsForAsset(thisAsset, thisAsset.OldIpAddress, true));
                    credentials = thisAsset.Credentials.Get(CredentialFamily.WMIAndShare);
                }
                else
                {
                    credentials.Add(customCred);
                }

                // An empty list fails at once, before any connection, with the version still
                // empty.
                if (credentials.Count == 0)
                {
                    depLog.Success = false;
                    depLog.Errormessage = "No credentials or not correct credentials for this computer.";
                    return fileVersion;
                }

                foreach (var credential in credentials)
                {
                    // errorValue always holds the latest Connect result; it stays -1 if no attempt
                    // ran, and that value also feeds FailErrorMsg in the catch block.
                    errorValue = folderConnecter.Connect(tgtPath, credential.Username, credential.Password, thisAsset.AssetName);

                    // On return code 1219 all three paths are rebuilt from the asset's IpAddress
                    // instead of taget, and the same credential is tried once more; the IP-based
                    // paths then stay in use for any later credentials.
                    if (errorValue == 1219)
                    {
                        Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, thisAsset, FailErrorMsg(errorValue) + "\nCredentials used 1' " + tgtPath + " credentials used " + string.Join("\n", credentials.Select(x => x.Username + " : " + "(**pass24)")));

                        fullDest = @"\\" + thisAsset.IpAddress + @"\" + rootPath.Replace(':', '$');
                        newFile = fullDest + @"\DeployerServices\Modules\" + fileName;
                        tgtPath = @"\\" + thisAsset.IpAddress + @"\" + rootPath.Substring(0, 1) + "$";
                        errorValue = folderConnecter.Connect(tgtPath, credential.Username, credential.Password, thisAsset.AssetName);
                    }

                    // A successful connection ends the loop: the module folder is created if
                    // missing, and the file is copied when absent or overwritten only when
                    // CompareVersions returns 1 for the local file, so an equal or newer remote
                    // copy is kept.
                    if (errorValue == 0)
                    {
                        if (!Directory.Exists(fullDest + @"\DeployerServices\Modules"))
                        {
                            Directory.CreateDirectory(fullDest + @"\DeployerServices\Modules");
                        }

                        if (!File.Exists(newFile))
                        {
                            File.Copy(localPackageShareFilePath, newFile, true);
                        }
                        else
                        {
                            if (CompareVersions(FileVersionInfo.GetVersionInfo(localPackageShareFilePath).FileVersion, FileVersionInfo.GetVersionInfo(newFile).FileVersion) == 1)
                            {
                                File.Copy(localPackageShareFilePath, newFile, true);
                            }
                        }

                        try
                        {
                            // The returned version has commas changed to dots and semicolons
                            // removed; a file without version information fails here and is
                            // reported as a version error.
                            fileVersion = FileVersionInfo.GetVersionInfo(newFile).FileVersion.Replace(',', '.').Replace(";", string.Empty);
                        }
                        catch (Exception e2)
                        {
                            Logging.LogSection(LogSection.ServiceDeployment, LogLevel.Info, thisAsset, e2, "Can't get LanSwdeploy version.");
                            depLog.Success = false;
                            depLog.Errormessage = "Can't get LanSwdeploy version. " + e2.Message.Replace("\n", string.Empty);
                            return fileVersion;
                        }

                        return fileVersion;
                    }
                }

                // Reached only when no credential connected; the message carries the text for the
                // last error code and the user names tried, with passwords masked.
                depLog.Success = false;
                depLog.Errormessage = "Access denied. " + FailErrorMsg(errorValue) + " \nCould not copy needed files. on " + tgtPath + " credentials used " + string.Join("\n", credentials.Select(x => x.Username + " : " + "(**pass25)"));
                return fileVersion;
            }
            catch (Exception exc)
            {
                Logging.Info(thisAsset, exc, "Failed to copy deployer to target:" + thisAsset.AssetName + " " + FailErrorMsg(errorValue) + " Credentials used " + string.Join("\n", credentials.Select(x => x.Username + " : " + "(**pass26)")) + ".");
                depLog.Success = false;
                depLog.Errormessage = "Access denied. " + exc.Message.Replace("\n", string.Empty) + " Credentials used " + string.Join("\n", credentials.Select(x => x.Username + " : " + "(**pass27)"));
                return fileVersion;
            }
            finally
            {
                // The share connection is released only when the last Connect succeeded; a failed
                // final attempt leaves nothing to release.
                if (errorValue == 0)
                {
                    folderConnecter.Dispose(tgtPath);
                }
            }
        }

        /// <summary>
        /// Finds the package share and its credentials: first from the asset's own custom fields,
        /// otherwise from the first enabled, non-removed filescanshare row. The path is then
        /// cleaned and shaped to start with two backslashes and end with one. On an error the
        /// partly filled result is logged and still returned.
        /// </summary>
        public static PackageShare GetShareName(string ipAddress, int assetId, IDB db)
        {
            var packageShare = new PackageShare {Path = string.Empty};
            try
            {
                // The query only yields a row when Sharename, credUsername and credPassword are
                // all non-null for the asset.
                var access = db.ExecuteDataset("select Sharename,credUsername,credPassword,EncryptionHashVersion from asset left join customasset on (customasset.assetid=asset.assetid and customasset.fieldid not in(select assetcustomid from assetcustom where key in('Sharename', 'credUsername','credPassword'))) where asset.assetid=@AssetID and Sharename is not null and credUsername is not null and credPassword is not null", new object[]
                {
                    db.NewDBParameter("@AssetID", assetId)
                });

                if (access.Rows.Count > 0)
                {
                    packageShare.Path = access.Rows[0]["Sharename"].ToString();
                    packageShare.Username = access.Rows[0]["credUsername"].ToString();
                    packageShare.Password = access.Rows[0]["credPassword"].ToString();
                    packageShare.EncryptionHash = Utils.FixDbNullNullableInt(access.Rows[0]["EncryptionHashVersion"]);
                }

                // Falls back when any of the three values is blank, so an asset with a share name
                // but no password uses the global share instead.
                if (string.IsNullOrWhiteSpace(packageShare.Path) || string.IsNullOrWhiteSpace(packageShare.Username) || string.IsNullOrWhiteSpace(packageShare.Password))
                {
                    access.Dispose();
                    // The fallback takes the first row the query returns; no ordering is
                    // requested.
                    access = db.ExecuteDataset("select \tsharename,credUsername,credPassword,EncryptionHashVersion from filescanshare where enabled = 1 and removed = 0");

                    if (access.Rows.Count > 0)
                    {
                        packageShare.Path = access.Rows[0]["sharename"].ToString();
                        packageShare.Username = access.Rows[0]["credUsername"].ToString();
                        packageShare.Password = access.Rows[0]["credPassword"].ToString();
                        packageShare.EncryptionHash = Utils.FixDbNullNullableInt(access.Rows[0]["EncryptionHashVersion"]);
                    }
                }

                access.Dispose();

                // Control characters are removed first, then everything outside printable ASCII 32
                // to 126, so non-ASCII letters in a share name are dropped as well.
                packageShare.Path = RemoveUnicodeChar(RemoveInvalidChar(packageShare.Path.Trim()));

                if (!string.IsNullOrWhiteSpace(packageShare.Path))
                {
                    // Example: "srv\pkg" becomes "\srv\pkg", then "\\srv\pkg", then "\\srv\pkg\";
                    // a path already in the form "\\srv\pkg\" passes through unchanged. An empty
                    // path skips all three steps.
                    if (packageShare.Path[0] != '\\')
                    {
                        packageShare.Path = @"\" + packageShare.Path;
                    }

                    if (packageShare.Path[1] != '\\')
                    {
                        packageShare.Path = @"\" + packageShare.Path;
                    }

                    if (!packageShare.Path.EndsWith(@"\"))
                    {
                        packageShare.Path = packageShare.Path + @"\";
                    }
                }
            }
            catch (Exception GetTargetError)
            {
                Logging.Info(GetTargetError, "GetShareName");
            }

            // The final Trim also applies when the try block failed part way.
            packageShare.Path = packageShare.Path.Trim();
            return packageShare;
        }

        /// <summary>
        /// Keeps every character for which char.IsControl is false; e.g. a tab or line break pasted
        /// into a share name is removed and the rest kept in order.
        /// </summary>
        private static string RemoveInvalidChar(string text)
        {
            var parts = text.ToCharArray();
            var sBuilder = new StringBuilder(text.Length);

            foreach (var c in parts)
            {
                if (!char.IsControl(c))
                {
                    sBuilder.Append(c);
                }
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// Keeps only UTF-16 code units from 32 to 126; e.g. "\\srv\dåta" becomes "\\srv\dta".
        /// Surrogate pairs lie above 126 and are dropped as well.
        /// </summary>
        private static string RemoveUnicodeChar(string text)
        {
            var stripedText = new StringBuilder(text.Length);
            foreach (var ch in text)
            {
                if (Convert.ToUInt16(ch) >= 32 && Convert.ToUInt16(ch) <= 126)
                {
                    stripedText.Append(ch);
                }
            }

            return stripedText.ToString();
        }
    }
}
