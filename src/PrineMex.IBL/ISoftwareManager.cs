/*
 * Keeps software records per platform: Windows, Linux and Mac lists by asset id, each with its own
 * AddAndSaveSoftware overload. RemoveSoftware takes an asset and a set of software ids and returns
 * an int, and GetCurrentSoftware returns an asset's current ids. The antivirus members list known
 * antivirus entries, match one against a software name, clear an asset's antivirus and save a new
 * one.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface ISoftwareManager {
        IList<Software> GetWindowsSoftwareByAssetId(int assetId, IDbContext context);
        IList<LinuxSoftware> GetLinuxSoftwareByAssetId(int assetId, IDbContext context);
        IList<MacApplication> GetMacSoftwareByAssetId(int assetId, IDbContext context);
        void AddAndSaveSoftware(Software software, IDbContext context);
        void AddAndSaveSoftware(LinuxSoftware software, IDbContext context);
        void AddAndSaveSoftware(MacApplication software, IDbContext context);
        int RemoveSoftware(Asset asset, IEnumerable<int> softIds, IDbContext context);
        IList<int> GetCurrentSoftware(Asset asset, IDbContext context);
        /// <summary>
        /// The context is optional here and defaults to null.
        /// </summary>
        IList<SysAntivirus> GetAntivirusList(IDbContext context = null);
        bool MatchesAntivirus(SysAntivirus antivirus, string software);
        void RemoveAntivirusFromAsset(int assetId, IDbContext context);
        void AddAndSaveAntivirus(Antivirus antivirus, IDbContext context);
    }
}
