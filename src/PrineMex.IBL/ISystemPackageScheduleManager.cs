/*
 * Returns, as a DataTable, the deployment schedules that a given scan server has to handle.
 */
using System.Data;

namespace PrineMex.IBL {
    public interface ISystemPackageScheduleManager {
        DataTable GetDeploymentSchedulesToHandle(string scanserver);
    }
}
