using System.Collections.Concurrent;
using PrineMex.BL.Deployment;
using PrineMex.Utilities.BaseClasses;

/// <summary>
/// A deployment under way on its target: the step running there (its remote process) and its log
/// entry. Shared by DeploymentScheduler2, which starts deployments, and DeploymentJobs, which
/// follows them to the end.
/// </summary>
internal sealed class DeploymentRun
{
    public static readonly ConcurrentDictionary<DeploymentPackage, DeploymentRun> Running = new ConcurrentDictionary<DeploymentPackage, DeploymentRun>();

    public DeploymentLogging Log { get; set; }

    /// <summary>The CommandDic key of the running step.</summary>
    public int Step { get; set; }

    /// <summary>The id of the step's process on the target.</summary>
    public uint ProcessId { get; set; }

    /// <summary>Database time (ticks) after which the step counts as timed out.</summary>
    public long TimeoutTicks { get; set; }
}
