using System;
using System.Linq;
using System.Management;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

/// <summary>
/// Follows the deployments under way (the package process list): when a step's process on the
/// target has ended the next step starts, and after the last step (or a timeout) the deployment
/// is ended and logged.
/// </summary>
internal static class DeploymentJobs
{
    /// <summary>
    /// Follows the deployments once a second for as long as the service runs (its job runs once, with a zero
    /// interval).
    /// </summary>
    public static void DeploymentProcess(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        while (true)
        {
            FollowDeployments(db, scanConfig, dateTimeService);
            Thread.Sleep(1000);
        }
    }

    private static void FollowDeployments(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
    {
        DeploymentPackage[] packages;
        lock (scanConfig.PackageProcessList)
        {
            packages = scanConfig.PackageProcessList.ToArray();
        }

        foreach (var package in packages)
        {
            if (!DeploymentRun.Running.TryGetValue(package, out var run))
            {
                continue;
            }

            try
            {
                if (IsRunning(package, run.ProcessId))
                {
                    if (dateTimeService.GetDatabaseDateTime().Ticks > run.TimeoutTicks)
                    {
                        run.Log.Success = false;
                        run.Log.Errormessage = "Step " + run.Step + " timed out.";
                        DeploymentScheduler2.Finish(package, run.Log, db, scanConfig, dateTimeService);
                    }

                    continue;
                }

                if (!DeploymentScheduler2.StartNextStep(package, run, run.Step, dateTimeService))
                {
                    if (run.Log.Success)
                    {
                        run.Log.Errormessage = "Deployment done.";
                    }

                    DeploymentScheduler2.Finish(package, run.Log, db, scanConfig, dateTimeService);
                }
            }
            catch (Exception ex)
            {
                run.Log.Success = false;
                run.Log.Errormessage = "Deployment failed: " + ex.Message;
                Logging.Info(package.ThisAsset, ex, "Error following deployment");
                DeploymentScheduler2.Finish(package, run.Log, db, scanConfig, dateTimeService);
            }
        }
    }

    private static bool IsRunning(DeploymentPackage package, uint processId)
    {
        var scope = new ManagementScope(@"\\" + package.ThisAsset.ScanDestination + @"\root\cimv2", package.ThisAsset.Options);
        using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT ProcessId FROM Win32_Process WHERE ProcessId = " + processId)))
        {
            return searcher.Get().Count > 0;
        }
    }
}
