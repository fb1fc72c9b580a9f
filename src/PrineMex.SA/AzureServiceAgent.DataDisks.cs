/*
 * Turns one virtual machine from the Azure fluent compute SDK into a lazy sequence of DataDisk
 * records: the operating-system disk first, then each unmanaged data disk, then each managed data
 * disk. Each record is paired with an entry of the caller's disk list by comparing that entry's
 * AzureId with the disk's resource ID, and DiskType holds the name of a DataDiskType member.
 */
using PrineMex.Domain.AzureScanning;
using System.Collections.Generic;
using System.Linq;
using PrineMex.ISA;
using PrineMex.Utilities.ELinq;
using Microsoft.Azure.Management.Compute.Fluent;
using Microsoft.Azure.Management.Network.Fluent;
using Microsoft.Azure.Management.Network.Fluent.Models;
using Microsoft.Azure.Management.ResourceManager.Fluent;
using Microsoft.Azure.Management.ResourceManager.Fluent.Authentication;
using Microsoft.Rest.Azure;
using System;
using PrineMex.Domain;
using PrineMex.Utilities;
using Microsoft.Azure;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Azure.Management.Fluent;

namespace PrineMex.SA
{
    public partial class AzureServiceAgent : IAzureServiceAgent
    {
        /// <summary>
        /// As an iterator, the body runs only while the result is enumerated; a null machine gives
        /// an empty sequence, a null or non-matching disks list leaves Disk null, and duplicate
        /// AzureIds resolve to the first match.
        /// </summary>
        public static IEnumerable<DataDisk> ExtractDataDisks(Microsoft.Azure.Management.Compute.Fluent.IVirtualMachine virtualMachine, IList<Domain.AzureScanning.Disk> disks)
        {
            if (virtualMachine == null)
            {
                yield break;
            }

            // The OS disk record is always produced for a non-null machine; missing
            // storage-profile parts make the encryption and write-accelerator flags false and
            // ImageUri null.
            yield return new DataDisk
            {
                DiskType = nameof(Domain.AzureScanning.DataDiskType.OperatingSystem),
                CachingType = virtualMachine.OSDiskCachingType.ToString(),
                IsDiskEncryptionEnabled = virtualMachine.StorageProfile?.OsDisk?.EncryptionSettings?.Enabled ?? false,
                VhdUri = virtualMachine.OSUnmanagedDiskVhdUri,
                ImageUri = virtualMachine.StorageProfile?.OsDisk?.Image?.Uri,
                IsWriteAcceleratorEnabled = virtualMachine.StorageProfile?.OsDisk?.WriteAcceleratorEnabled ?? false,
                Disk = disks?.FirstOrDefault(d => d.AzureId == virtualMachine.OSDiskId)
            };

            // The comparison with true handles the nullable result: a null UnmanagedDataDisks
            // makes the left side null, and null == true is false, so the block is skipped; a
            // collection for which IsNullOrEmpty returns false gives true and is walked.
            if (!virtualMachine.UnmanagedDataDisks?.Values.IsNullOrEmpty() == true)
            {
                using var unmanagedDisk = virtualMachine.UnmanagedDataDisks.Values.GetEnumerator();
                while (unmanagedDisk.MoveNext())
                {
                    var dataDisk = unmanagedDisk.Current;
                    yield return new DataDisk
                    {
                        DiskType = nameof(Domain.AzureScanning.DataDiskType.Unmanaged),
                        Lun = dataDisk.Lun,
                        VhdUri = dataDisk.VhdUri,
                        ImageUri = dataDisk.SourceImageUri,
                        IsWriteAcceleratorEnabled = dataDisk.Inner?.WriteAcceleratorEnabled ?? false,
                        CachingType = dataDisk.CachingType.ToString(),
                        Disk = disks?.FirstOrDefault(d => d.AzureId == dataDisk.Inner?.ManagedDisk?.Id)
                    };
                }
            }

            if (!virtualMachine.DataDisks?.Values.IsNullOrEmpty() == true)
            {
                using var managedDisk = virtualMachine.DataDisks.Values.GetEnumerator();
                while (managedDisk.MoveNext())
                {
                    var dataDisk = managedDisk.Current;
                    yield return new DataDisk
                    {
                        DiskType = nameof(Domain.AzureScanning.DataDiskType.Managed),
                        Lun = dataDisk.Lun,
                        VhdUri = dataDisk.Inner?.Vhd?.Uri,
                        ImageUri = dataDisk.Inner?.Image?.Uri,
                        IsWriteAcceleratorEnabled = dataDisk.Inner?.WriteAcceleratorEnabled ?? false,
                        Disk = disks?.FirstOrDefault(d => d.AzureId == dataDisk.Inner?.ManagedDisk.Id),
                        CachingType = dataDisk.CachingType.ToString()
                    };
                }
            }
        }
    }
}
