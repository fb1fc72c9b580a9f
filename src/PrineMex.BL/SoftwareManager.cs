/*
 * Gives the business layer one place to read, add and remove installed-software rows for an asset
 * across three platform repositories (Windows, Linux, Mac), plus antivirus detection rows.
 * Type-specific calls go straight to the matching repository, while RemoveSoftware and
 * GetCurrentSoftware pick the repository by the asset's Assettype. Every data call takes the
 * caller's IDbContext, so the caller controls which context the work runs in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL
{
    public class SoftwareManager : ISoftwareManager
    {
        /// <summary>
        /// One repository per platform because each platform's software table keys its software id
        /// differently (SoftID, SoftwareUniId, SoftId).
        /// </summary>
        private readonly ISoftwareRepository _softwareRepository;
        private readonly ILinuxSoftwareRepository _linuxSoftwareRepository;
        private readonly IMacApplicationRepository _macApplicationRepository;
        private readonly IAntivirusRepository _antivirusRepository;
        private readonly ISysAntivirusRepository _sysAntivirusRepository;

        public SoftwareManager(
            ISoftwareRepository softwareRepository,
            ILinuxSoftwareRepository linuxSoftwareRepository,
            IMacApplicationRepository macApplicationRepository,
            IAntivirusRepository antivirusRepository,
            ISysAntivirusRepository sysAntivirusRepository)
        {
            // Null checks fail at construction, so a missing repository is caught before any
            // method is called.
            _softwareRepository = softwareRepository ?? throw new ArgumentNullException(nameof(softwareRepository));
            _linuxSoftwareRepository = linuxSoftwareRepository ?? throw new ArgumentNullException(nameof(linuxSoftwareRepository));
            _macApplicationRepository = macApplicationRepository ?? throw new ArgumentNullException(nameof(macApplicationRepository));
            _antivirusRepository = antivirusRepository ?? throw new ArgumentNullException(nameof(antivirusRepository));
            _sysAntivirusRepository = sysAntivirusRepository ?? throw new ArgumentNullException(nameof(sysAntivirusRepository));
        }

        public IList<Software> GetWindowsSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _softwareRepository.GetByAssetId(assetId, context);
        }

        public IList<LinuxSoftware> GetLinuxSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _linuxSoftwareRepository.GetByAssetId(assetId, context);
        }

        public IList<MacApplication> GetMacSoftwareByAssetId(int assetId, IDbContext context)
        {
            return _macApplicationRepository.GetByAssetId(assetId, context);
        }

        /// <summary>
        /// The three AddAndSaveSoftware overloads are chosen at compile time by the entity type,
        /// each saving through its own platform repository.
        /// </summary>
        public void AddAndSaveSoftware(Software software, IDbContext context)
        {
            _softwareRepository.AddAndSave(software, context);
        }

        public void AddAndSaveSoftware(LinuxSoftware software, IDbContext context)
        {
            _linuxSoftwareRepository.AddAndSave(software, context);
        }

        public void AddAndSaveSoftware(MacApplication software, IDbContext context)
        {
            _macApplicationRepository.AddAndSave(software, context);
        }

        /// <summary>
        /// Deletes only the rows that belong to this asset and whose platform-specific software id
        /// is in softIds, returning what RemoveBy returns, or 0 when the asset type is none of the
        /// three.
        /// </summary>
        public int RemoveSoftware(Asset asset, IEnumerable<int> softIds, IDbContext context)
        {
            switch (asset.Assettype)
            {
                case AssetTypes.Windows:
                    // Example: a Windows asset with Id 7 and softIds {3, 5} removes rows where
                    // AssetID is 7 and SoftID is 3 or 5; other assets' rows with those ids stay.
                    return _softwareRepository.RemoveBy(s => s.AssetID == asset.Id && softIds.Contains(s.SoftID), context);

                case AssetTypes.Linux:
                    return _linuxSoftwareRepository.RemoveBy(s => s.AssetId == asset.Id && softIds.Contains(s.SoftwareUniId), context);

                case AssetTypes.OsX:
                    return _macApplicationRepository.RemoveBy(s => s.AssetId == asset.Id && softIds.Contains(s.SoftId), context);

                // Other asset types are only logged, so callers get 0 rather than an exception.
                default:
                    Logging.DBG($"RemoveSoftware: unsuported Assettype '{asset.Assettype}'");
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Projects the asset's rows to their platform-specific software ids, the same id fields
        /// RemoveSoftware filters on, so its result can be compared with a new scan to choose
        /// softIds for removal.
        /// </summary>
        public IList<int> GetCurrentSoftware(Asset asset, IDbContext context)
        {
            switch (asset.Assettype)
            {
                case AssetTypes.Windows:
                    return _softwareRepository.GetByAssetId(asset.Id, context).Select(s => s.SoftID).ToList();

                case AssetTypes.Linux:
                    return _linuxSoftwareRepository.GetByAssetId(asset.Id, context).Select(s => s.SoftwareUniId).ToList();

                case AssetTypes.OsX:
                    return _macApplicationRepository.GetByAssetId(asset.Id, context).Select(s => s.SoftId).ToList();

                default:
                    Logging.DBG($"GetCurrentSoftware: unsuported Assettype '{asset.Assettype}'");
                    break;
            }

            // Unsupported asset types yield an empty list, not null, so callers can enumerate the
            // result safely.
            return new List<int>();
        }

        public IList<SysAntivirus> GetAntivirusList(IDbContext context)
        {
            // Loaded without change tracking, so entries in this list are meant for reading and
            // matching, not for editing and saving.
            return _sysAntivirusRepository.GetAllAsNoTracking(context);
        }

        /// <summary>
        /// Passes the installed software name as the value and the antivirus entry's Software text
        /// as the pattern to MyStrings.Like.
        /// </summary>
        public bool MatchesAntivirus(SysAntivirus antivirus, string software)
        {
            return MyStrings.Like(software, antivirus.Software);
        }

        public void RemoveAntivirusFromAsset(int assetId, IDbContext context)
        {
            // Removes every antivirus row of the asset; the RemoveBy result is not returned.
            _antivirusRepository.RemoveBy(a => a.AssetID == assetId, context);
        }

        public void AddAndSaveAntivirus(Antivirus antivirus, IDbContext context)
        {
            _antivirusRepository.AddAndSave(antivirus, context);
        }
    }
}
