/*
 * Declares data access for DeviceFingerPrint entities, joining the shared base and generic
 * repositories with the context-free age cleanup. Fingerprints are found by one or several MAC
 * addresses. They can also be found by the MAC address, protocol and message type triple, either
 * as an existence check or as one record.
 */
using System.Collections.Generic;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Recognition
{
    public interface IDeviceFingerPrintRepository : IRepositoryBase<DeviceFingerPrint>, ILsGenericRepository<DeviceFingerPrint>, ICanRemoveOldAndUnlinked
    {
        IList<DeviceFingerPrint> GetByMacAddress(string mac, EntityFramework.Toolkit.IDbContext context);
        IList<DeviceFingerPrint> GetByMacAddresses(List<string> macs, EntityFramework.Toolkit.IDbContext context);
        bool DoesFingerPrintExists(string macAddress, int protocol, int messageType, EntityFramework.Toolkit.IDbContext context);
        DeviceFingerPrint GetUniqueFingerPrint(string macAddress, int protocol, int messageType, EntityFramework.Toolkit.IDbContext context);
    }
}
