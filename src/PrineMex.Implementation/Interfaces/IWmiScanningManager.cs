/*
 * Declares the contract a scanner uses to gather one asset's management-query data and write it
 * out through a database connection that the caller supplies on every call. Most members are
 * section methods with the same shape (asset, section name, connection); the GetWMI members below
 * them are lower-level writers that take the query text and the target table explicitly. A few
 * members are helpers that return values instead of writing: an OS version string, a server
 * release name, converted dates and a normalised serial. The interface declares no state of its
 * own and fixes no call order, so any ordering between sections is up to the caller.
 */
using System;
using System.Data;
using PrineMex.Utilities;
using PrineMex.BaseClasses;

namespace PrineMex.Interfaces
{
    /// <summary>
    /// Management query scan sections; each LS method writes one section for the asset through the
    /// given connection.
    /// </summary>
    public interface IWmiScanningManager
    {
        /// <summary>
        /// Needs no asset and no connection, and it returns its result as a string instead of
        /// writing it, so it can be called before any scan state or database access exists.
        /// </summary>
        string GetLocalOSandSPVersion();

        /// <summary>
        /// The deployment flag defaults to false, so ordinary scans need not pass it.
        /// </summary>
        void GetWindowsVersion(Asset myAsset, IDbConnection sqlconLSWIndowsversion, bool deployment = false);

        /// <summary>
        /// Returns nothing, so any lasting effect of the OS code goes through the supplied
        /// connection.
        /// </summary>
        void UpdateTsysOsList(string osCode, IDbConnection sqlConnection);

        /// <summary>
        /// Named for the 10.0 kernel version, where the OS code alone must be mapped to a server
        /// release.
        /// </summary>
        string GetWindowsServerVersionFor10point0(string osCode);

        /// <summary>
        /// Every LS method from here down to LSVolume takes the same three arguments in the same
        /// order, so a caller can hold any of them as an Action&lt;Asset, string, IDbConnection&gt;
        /// and run a list of sections in one loop.
        /// </summary>
        void LSProcess(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSDCOMApplication(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSMemory(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSMemoryArray(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSSystemEnclosure(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSServices(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSCodec(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSDesktopMonitor(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSDesktop(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSBaseboard(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSBattery(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSCDrom(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSCOMApplication(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSComponentcat(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSCompsysprod(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSBios(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSBootconfiguration(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSBus(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSNetwork(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSNetworkAdapter(Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// The computer system section is separate from LSCompsysprod above, and each has its own
        /// lower-level writer further down, GetWMICompSystem and GetWMICompSystemProduct.
        /// </summary>
        void LSCompSystem(Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// Groups, users and group membership are three separate members; a caller that wants all
        /// three has to call LSGroups, LSUsers and LSUsersInGroup itself.
        /// </summary>
        void LSGroups(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSOperatingSystem(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSUsers(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSProxy(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSFloppy(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSShares(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSAutorun(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSHarddisk(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPrinters(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSVideoController(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSUSBController(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSTapeDrive(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSSoundDevice(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSSerialPort(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSSCSIController(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSQuickFixEngineering(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPOTSModem(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSProcessor(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPortConnector(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPortableBattery(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPointingDevice(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPCMCIAController(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSParallelPort(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSPageFile(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSOSRecoveryConfiguration(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSOnBoardDevice(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSNetworkClient(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSKeyboard(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSInfraredDevice(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSIDEController(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSEnvironment(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSDisplaycontrconf(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSDisplayconf(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSDiskPartition(Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// Same shape as LSGroups and LSUsers, but nothing in the signatures ties the three
        /// together or makes one call the others.
        /// </summary>
        void LSUsersInGroup(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSVolume(Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// Generic query writer; onlyAddData, PacketPrivacy and CustomScope default to false, false
        /// and empty so most callers pass only the first five arguments.
        /// </summary>
        void GetWMI(string querystr, string table, Asset myAsset, string section, IDbConnection sqlConnection,
            bool onlyAddData = false, bool PacketPrivacy = false, string CustomScope = "");

        /// <summary>
        /// Unlike GetWMI, the specialised writers have no optional flags, so they cannot ask for
        /// packet privacy or a custom scope and always take exactly the five leading arguments.
        /// </summary>
        void GetWMIProcessor(string querystr, string table, Asset myAsset, string section, IDbConnection sqlConnection);

        void GetWMIMemory(string querystr, string table, Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// Here the parameters are named Querystr and Table, not querystr and table as in GetWMI.
        /// C# named arguments are case-sensitive, so a call that names its arguments must match
        /// this casing.
        /// </summary>
        void GetWMICompSystem(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        void GetWMICompSystemProduct(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// Fills custom asset fields from the computer system product data, stamped with the
        /// database time passed in.
        /// </summary>
        void UpdateAssetCustomFromCSP(IDbConnection sqlConnection, Asset myAsset, DateTime dbDateTime);
        /// <summary>
        /// The asset id is passed as a string here, unlike the Asset used by the sibling method.
        /// </summary>
        void UpdateAssetCustomFromCS(IDbConnection sqlConnection, string model, string manufacturer, string assetId);

        /// <summary>
        /// Uses the same capitalised parameter names as GetWMICompSystem; the same casing applies
        /// to named-argument calls for the other writers down to GetWMIQuickfix.
        /// </summary>
        void GetWMIGroups(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        void GetWMIAutorun(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        void GetWMIBootConfiguration(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        void GetWMIServices(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        void GetWMIQuickfix(string Querystr, string Table, Asset myAsset, string section, IDbConnection sqlConnection);

        /// <summary>
        /// The computer offset is applied while converting the management date text.
        /// </summary>
        DateTime WMIDateToDateEventlog(string s, int computerOffset);

        /// <summary>
        /// Unlike the LS section methods it has no section parameter, so callers cannot choose the
        /// section name this data is written under.
        /// </summary>
        void LSUptime(Asset myAsset, IDbConnection sqlConnection);

        /// <summary>
        /// Like the other GetWmi members down to GetWmiWinSat, it takes only the asset and the
        /// connection, with no query or table argument, so callers cannot change what is read or
        /// where it goes.
        /// </summary>
        void GetWmiEncryptableVolume(Asset myAsset, IDbConnection sqlConnection);

        void GetWmiTpm(Asset myAsset, IDbConnection sqlConnection);

        void GetWmiAntivirus(Asset myAsset, IDbConnection sqlConnection);

        void GetWmiWinSat(Asset myAsset, IDbConnection sqlConnection);

        /// <summary>
        /// Takes and returns a string, so the caller handles parsing of the result.
        /// </summary>
        string GetDateFromFileTime(string date);

        /// <summary>
        /// Normalises a serial that was reported in hexadecimal form.
        /// </summary>
        string FixHexadecimalSerial(string serial);

        /// <summary>
        /// Its parameter is named asset instead of myAsset, which matters only to calls that name
        /// their arguments.
        /// </summary>
        void GetWmiMsSystemInformation(Asset asset, IDbConnection sqlConnection);

        /// <summary>
        /// The last four section members come after the helper methods but keep the same
        /// three-argument shape as the earlier LS methods, so they fit the same delegate type and
        /// loop.
        /// </summary>
        void LSFeature(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSUSBDevices(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSSQLServer(Asset myAsset, string section, IDbConnection sqlConnection);

        void LSWindowsCluster(Asset myAsset, string section, IDbConnection sqlConnection);

    }

}
