/*
 * Contract for registry-based scanning of autorun, browser add-ons, mapped drives and general
 * registry sections, each collection method writing through a caller-supplied connection.
 */
using System.Data;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Domain.Enums;
using PrineMex.BL;
using Ralvorix.Scanning;

namespace PrineMex.Interfaces
{
    public interface IRegistryScanning
    {
        bool CheckAutorun(Asset myAsset);

        void LSIEActiveX(Asset myAsset, string section, IDbConnection sqlcon);

        void LSIEExtensions(Asset myAsset, string section, IDbConnection sqlcon);

        void LSIEBars(Asset myAsset, string section, IDbConnection sqlcon);

        void LSIEBHO(Asset myAsset, string section, IDbConnection sqlcon);

        void LSMappeddrives(Asset myAsset, string section, IDbConnection sqlcon);

        /// <summary>
        /// The hive is a RegHive here but a raw uint in the DWORD and QWORD variants, and all three
        /// return the value as a string.
        /// </summary>
        string GetRemoteVariable(Asset myAsset, RegHive hivekey, string key, string value);

        string GetRemoteVariableDWORD(Asset myAsset, uint hivekey, string key, string value);

        string GetRemoteVariableQWORD(Asset myAsset, uint hivekey, string key, string value);

        void LSRegistry(Asset myAsset, string section, IDbConnection sqlcon);
    }
}
