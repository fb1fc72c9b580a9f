/*
 * Standalone contract returning a scan server's deployment schedules as an untyped DataTable.
 */
using JetBrains.Annotations;
using System.Data;

namespace PrineMex.IDL
{
  public interface ISystemPackageScheduleRepository
  {
    DataTable GetDeploymentSchedulesToHandle(string scanserver);
  }
}
