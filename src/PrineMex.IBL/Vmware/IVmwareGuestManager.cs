/*
 * Contract for creating or updating asset data for a virtual machine on an ESXi host, and for
 * checking custom locks against version, model, serial and manufacturer. It also updates guest MAC
 * addresses and re-points guest asset ids.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using System;

namespace PrineMex.IBL.Vmware
{
    public interface IVmwareGuestManager
    {
        /// <summary>
        /// scannedBy defaults to ScannedBy.Snmp when omitted.
        /// </summary>
        void CreateOrUpdateVmAssetData( VirtualMachine vm , Esxi esxi , DateTime currentDbDateTime , AssetGroup assetGroup ,IDbContext context , ScannedBy scannedBy = ScannedBy.Snmp );
        void CheckAssetCustomLocks(AssetCustom assetCustom, DateTime dbDateTime , string version, string model = null, string serial = null, string manufacturer = null);
        void UpdateVmMacAddresses( VirtualMachine guest , IDbContext dbContext );
        void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context);
        void UpdateGuestAssetId(string oldGuestAssetId, string newGuestAssetId, IDbContext context);
    }
}
