/*
 * Passes the scan server's name to the schedule repository and returns the deployment schedules it
 * reports as untable data.
 */
using System;
using System.Data;
using PrineMex.IBL;
using PrineMex.IDL;

namespace PrineMex.BL
{
    public class SystemPackageScheduleManager : ISystemPackageScheduleManager
    {
        private readonly ISystemPackageScheduleRepository _systemPackageScheduleRepository;

        public SystemPackageScheduleManager(ISystemPackageScheduleRepository systemPackageScheduleRepository)
        {
            _systemPackageScheduleRepository = systemPackageScheduleRepository ?? throw new ArgumentNullException(nameof(systemPackageScheduleRepository));
        }

        /// <summary>
        /// Returns the repository's DataTable unchanged; which rows count as due is decided there.
        /// </summary>
        public DataTable GetDeploymentSchedulesToHandle(string scanserver)
        {
            return _systemPackageScheduleRepository.GetDeploymentSchedulesToHandle(scanserver);
        }
    }
}
