/*
 * Declares data access for DeviceRecognition entities with the context-free age cleanup. It adds
 * lookups of recognitions by one MAC address or by a list of them.
 */
using System.Collections.Generic;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Recognition
{
    public interface IDeviceRecognitionRepository : IRepositoryBase<DeviceRecognition>, ILsGenericRepository<DeviceRecognition>, ICanRemoveOldAndUnlinked
    {
        DeviceRecognition FindByMacAddress(string mac, EntityFramework.Toolkit.IDbContext context = null);
        IList<DeviceRecognition> FindByMacAddresses(List<string> macs, EntityFramework.Toolkit.IDbContext context);
    }
}
