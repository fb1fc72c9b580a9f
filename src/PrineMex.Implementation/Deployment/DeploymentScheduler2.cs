using System;
using System.Linq;
using System.Management;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using Ralvorix.Scanning;

/// <summary>
/// Starts the deployments that passed their checks (the package schedule list) on their targets,
/// and puts deployments that had to wait for a busy deployer back on that list.
/// </summary>
internal static class DeploymentScheduler2
{
    /// <summary>
    /// Takes the next package from the schedule list and starts its first step on the target over
    /// WMI (Win32_Process.Create) with the package's credential, after the deployer service has
    /// been checked; the package then waits on the process list for DeploymentJobs. Its commands
    /// are its steps' command lines (tsysPackageSteps) by step number.
    /// </summary>
    public static void ProcessDeploymentSchedule(IDB db, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
    {
        DeploymentPackage package;
        lock (scanConfig.PackageScheduleList)
        {
            package = scanConfig.PackageScheduleList.FirstOrDefault(p => !DeploymentRun.Running.ContainsKey(p));
            if (package == null)
            {
                return;
            }

            scanConfig.PackageScheduleList.Remove(package);
        }

        var log = NewLog(package, scanConfig);
        try
        {
            if (package.ThisAsset == null || DeploymentConfig.DeployerPresent(package, log, scanConfig, dateTimeService))
            {
                DeploymentConfig.WriteDeploymentLog(log, db, scanConfig, dateTimeService);
                return;
            }

            if (!DeploymentConfig.ServiceCheck(package, log, scanConfig))
            {
                Finish(package, log, db, scanConfig, dateTimeService);
                return;
            }

            if (package.CommandDic == null || package.CommandDic.Count == 0)
            {
                package.CommandDic = db.ExecuteDataset("SELECT StepNr, Commandline FROM tsysPackageSteps WHERE PackageID = @id", db.NewDBParameter("@id", package.PackageID))
                    .Rows.Cast<System.Data.DataRow>().ToDictionary(step => Convert.ToInt32(step["StepNr"]), step => step["Commandline"].ToString());
            }

            var run = new DeploymentRun { Log = log };
            if (!StartNextStep(package, run, -1, dateTimeService))
            {
                Finish(package, log, db, scanConfig, dateTimeService);
                return;
            }

            DeploymentRun.Running[package] = run;
            lock (scanConfig.PackageProcessList)
            {
                scanConfig.PackageProcessList.Add(package);
            }

            DeploymentConfig.WriteDeploymentLog(log, db, scanConfig, dateTimeService);
        }
        catch (Exception ex)
        {
            log.Success = false;
            log.Errormessage = "Deployment failed: " + ex.Message;
            Logging.Info(package.ThisAsset, ex, "Error starting deployment");
            Finish(package, log, db, scanConfig, dateTimeService);
        }
    }

    /// <summary>
    /// Puts the packages whose wait for a busy deployer has passed back on the schedule list.
    /// </summary>
    public static void PromoteWaitingDeployments(IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        long now = dateTimeService.GetDatabaseDateTime().Ticks;
        lock (scanConfig.DeployerWaitQueue)
        {
            foreach (var waiting in scanConfig.DeployerWaitQueue.Where(w => w.Key <= now).ToList())
            {
                scanConfig.DeployerWaitQueue.Remove(waiting);
                lock (scanConfig.PackageScheduleList)
                {
                    if (!scanConfig.PackageScheduleList.Contains(waiting.Value))
                    {
                        scanConfig.PackageScheduleList.Add(waiting.Value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the step after afterStep (the package's steps in key order); false when there is
    /// none or the target refused to start it, with the reason in the log.
    /// </summary>
    internal static bool StartNextStep(DeploymentPackage package, DeploymentRun run, int afterStep, IDateTimeService dateTimeService)
    {
        var next = (package.CommandDic ?? new System.Collections.Generic.Dictionary<int, string>()).Where(c => c.Key > afterStep).OrderBy(c => c.Key).FirstOrDefault();
        if (next.Value == null)
        {
            return false;
        }

        var scope = new ManagementScope(@"\\" + package.ThisAsset.ScanDestination + @"\root\cimv2", package.ThisAsset.Options);
        scope.Connect();
        using (var process = new ManagementClass(scope, new ManagementPath("Win32_Process"), null))
        using (var parameters = process.GetMethodParameters("Create"))
        {
            parameters["CommandLine"] = next.Value;
            using (var result = process.InvokeMethod("Create", parameters, null))
            {
                uint returnValue = Convert.ToUInt32(result["ReturnValue"]);
                run.Step = next.Key;
                run.Log.LastStepID = next.Key;
                if (returnValue != 0)
                {
                    run.Log.Success = false;
                    run.Log.Errorcode = (int)returnValue;
                    run.Log.Errormessage = "Step " + next.Key + " could not be started (error " + returnValue + ").";
                    return false;
                }

                run.ProcessId = Convert.ToUInt32(result["ProcessId"]);
                run.TimeoutTicks = dateTimeService.GetDatabaseDateTime().AddSeconds(package.Timeout > 0 ? package.Timeout : 3600).Ticks;
                run.Log.Errormessage = "Running step " + next.Key + ".";
                return true;
            }
        }
    }

    internal static void Finish(DeploymentPackage package, DeploymentLogging log, IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        DeploymentRun.Running.TryRemove(package, out _);
        lock (scanConfig.PackageProcessList)
        {
            scanConfig.PackageProcessList.Remove(package);
        }

        if (package.ThisAsset != null)
        {
            DeploymentConfig.ServiceReset(package, log, scanConfig);
        }

        DeploymentConfig.WriteDeploymentLog(log, db, scanConfig, dateTimeService);
        DeploymentConfig.EndDeployment(package, db, scanConfig, dateTimeService);
    }

    private static DeploymentLogging NewLog(DeploymentPackage package, IScanConfig scanConfig)
    {
        return new DeploymentLogging
        {
            AssetID = package.AssetID,
            PackageID = package.PackageID,
            PackageScheduleID = package.PackageScheduleID,
            TypeID = Convert.ToInt32(DeploymentConfig.Type.Scheduled),
            Servername = scanConfig.ThisServer,
            Ipaddress = package.ThisAsset?.IpAddress,
            Guid = package.Guid,
            Version = package.Version,
            IsVisible = package.IsVisible,
            Executor = package.Executor,
            ScheduleName = package.ScheduleName,
            Destination = package.Destination,
            RunMode = (int)package.ExecutionMode,
            Success = true,
            Errormessage = "Starting deployment."
        };
    }
}
