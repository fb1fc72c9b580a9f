/*
 * Fills gaps in a scanned device's data using a recognition (fingerprint) service, keyed by the
 * device's MAC address. SendToRecognition builds a transient asset from the scan and registers it
 * with the radar and recognition managers. ReplaceFieldsFromRecognition looks up a recognized
 * device by the same MAC and, when one exists, runs three steps in order: it may switch the
 * scanned asset type, then passes model and manufacturer to a field replacer, then fills empty OS
 * fields on the stored asset and its Linux, Mac or ChromeOS record. The OS steps only write into
 * empty values, and each persisting step saves only when one of its field updates reported a
 * change.
 */
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Mac;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Mac;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PrineMex.Recognition
{
	using PrineMex = global::PrineMex;
	/// <summary>
	/// Holds no per-call state; every mutable value flows through method parameters, so the
	/// readonly lookup sets and OS map are the only shared data.
	/// </summary>
	public class ScannedAssetRecognitionManager : IScannedAssetRecognitionManager
	{
		#region Dependencies

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IRecognitionManager _recognitionManager;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IAssetRadarManager _assetRadarManager;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IDateTimeService _dateTimeService;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IDbContextFactory _dbContextFactory;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IAssetRepository _assetRepository;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IAssetCustomRepository _assetCustomRepository;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly ILinuxSystemRepository _linuxSystemRepository;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IMacOsInfoRepository _macOsInfoRepository;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly IChromeOsRepository _chromeOsRepository;

		#endregion Dependencies

		#region Fields
		/// <summary>
		/// Asset types that the OS detection below treats as Windows, whether they come from the
		/// scanned device or from the stored asset.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly HashSet<AssetTypes> _assetTypesOverridableInRecognition = new HashSet<AssetTypes> { (AssetTypes)22, (AssetTypes)(-1), (AssetTypes)91 };
		/// <summary>
		/// Recognized types that are never applied to a scanned device;
		/// CanAssetTypeBeOverriddenByRecognition negates membership in this set. Both values also
		/// appear in the set below, so a device of those types can only take a recognized type
		/// outside them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly HashSet<AssetTypes> _orginalAssetTypesThatOverrideRecognition = new HashSet<AssetTypes> { (AssetTypes)0, (AssetTypes)1 };
		/// <summary>
		/// Scanned asset types that recognition is allowed to replace; any type not listed keeps
		/// its scanned value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly HashSet<AssetTypes> _assetTypesOverrideableByRecognition = new HashSet<AssetTypes> { (AssetTypes)0, (AssetTypes)68, (AssetTypes)1, (AssetTypes)15 };
		/// <summary>
		/// Maps the recognition service's OS name to an OsFamily, ignoring case, so "LINUX UBUNTU"
		/// and "Linux Ubuntu" both resolve to Linux. Names not listed are logged and skipped by
		/// ReplaceFieldsFromRecognition_AppAssetIfNull. Note that "Raspbian" and "Darwin" map to
		/// Other, while "Linux Raspbian" and "macOS" map to Linux and Mac.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Dictionary<string, OsFamily> _operatingSystemMap = new Dictionary<string, OsFamily>(StringComparer.InvariantCultureIgnoreCase) {
			{ "Windows", OsFamily.Windows },
			{ "Linux", OsFamily.Linux },
			{ "Linux Centos", OsFamily.Linux },
			{ "Linux clearOS", OsFamily.Linux },
			{ "Linux Debian", OsFamily.Linux },
			{ "Linux Debian GNU/Linux", OsFamily.Linux },
			{ "Linux Fedora", OsFamily.Linux },
			{ "Linux FreeBSD amd64", OsFamily.Linux },
			{ "Linux FreeBSD i386", OsFamily.Linux },
			{ "Linux GalliumOS", OsFamily.Linux },
			{ "Linux Hanthana", OsFamily.Linux },
			{ "Linux Kali", OsFamily.Linux },
			{ "Linux Linpus", OsFamily.Linux },
			{ "Linux Lite", OsFamily.Linux },
			{ "Linux Manjaro", OsFamily.Linux },
			{ "Linux N", OsFamily.Linux },
			{ "Linux OpenBSD amd64", OsFamily.Linux },
			{ "Linux openSUSE", OsFamily.Linux },
			{ "Linux Oracle", OsFamily.Linux },
			{ "Linux Peppermint OS", OsFamily.Linux },
			{ "Linux PureOS", OsFamily.Linux },
			{ "Linux Red Hat", OsFamily.Linux },
			{ "Linux U", OsFamily.Linux },
			{ "Linux Ubuntu", OsFamily.Linux },
			{ "Linux Ubuntu Budgie", OsFamily.Linux },
			{ "Linux Kubuntu", OsFamily.Linux },
			{ "Linux Ubuntu Kylin", OsFamily.Linux },
			{ "Linux Ubuntu Lubuntu", OsFamily.Linux },
			{ "Linux Ubuntu MATE", OsFamily.Linux },
			{ "Linux Ubuntu Server", OsFamily.Linux },
			{ "Linux Ubuntu Studio", OsFamily.Linux },
			{ "Linux Xubuntu", OsFamily.Linux },
			{ "Linux Unicon", OsFamily.Linux },
			{ "Linux XP", OsFamily.Linux },
			{ "Linux Raspbian", OsFamily.Linux },
			{ "Raspbian", OsFamily.Other },
			{ "Linux Raspbian GNU/Linux", OsFamily.Linux },

			{ "Mac OS X", OsFamily.Mac },
			{ "OS X", OsFamily.Mac },
			{ "macOS", OsFamily.Mac },
			{ "Darwin", OsFamily.Other },



			{ "iOS", OsFamily.IOS },
			{ "iPadOS", OsFamily.IOS },
			{ "APPLE TV", OsFamily.Other },
			{ "tvOS", OsFamily.Other },
			{ "watchOS", OsFamily.Other },

			{ "Android TV", OsFamily.Android },
			{ "Android", OsFamily.Android },

			{ "AudioOS", OsFamily.Other },
			{ "BlackBerry", OsFamily.Other },

			{ "ChromeOS", OsFamily.ChromeOS },
			{ "Chrome OS", OsFamily.ChromeOS },
			{ "Cisco", OsFamily.Other },
			{ "DSM", OsFamily.Other },
			{ "Fire OS", OsFamily.Other },
			{ "Sonos", OsFamily.Other },
			{ "Tizen", OsFamily.Other },
			{ "webOS", OsFamily.Other },
		};

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Every dependency is required; a null argument throws ArgumentNullException naming that
		/// parameter.
		/// </summary>
		public ScannedAssetRecognitionManager(
			IRecognitionManager recognitionManager,
			IAssetRadarManager assetRadarManager,
			IDateTimeService dateTimeService,
			IDbContextFactory dbContextFactory,
			IAssetRepository assetRepository,
			IAssetCustomRepository assetCustomRepository,
			ILinuxSystemRepository linuxSystemRepository,
			IMacOsInfoRepository macOsInfoRepository,
			IChromeOsRepository chromeOsRepository)
		{
			_recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
			_assetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			_assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
			_assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
			_linuxSystemRepository = linuxSystemRepository ?? throw new ArgumentNullException(nameof(linuxSystemRepository));
			_macOsInfoRepository = macOsInfoRepository ?? throw new ArgumentNullException(nameof(macOsInfoRepository));
			_chromeOsRepository = chromeOsRepository ?? throw new ArgumentNullException(nameof(chromeOsRepository));
		}

		#endregion Constructors

		#region API

		/// <summary>
		/// Registers the scanned device with the radar and fingerprint stores so it can be
		/// recognized on a later pass; nothing is read back here.
		/// </summary>
		public void SendToRecognition(IAsset myDevice)
		{
            // Prefers the device's primary MAC and falls back to its MAC list; see GetAssetMac.
            string mac = GetAssetMac(myDevice);

            // A new in-memory asset that exists only to carry the scan values to the two managers;
            // it is not saved through the repositories here.
            var asset = new PrineMex.Domain.Asset
            {
                Domain = myDevice.Domain,
                AssetName = myDevice.AssetName,
                FQDN = myDevice.DNSName,
                IPAddress = myDevice.IpAddress,
                Lastseen = _dateTimeService.GetDatabaseDateTime()
            };

            // The MAC is attached even when GetAssetMac returned null or empty, because the
            // managers receive whatever value was found.
            asset.AssetMacAddresses.Add(new AssetMacAddress{ Mac = mac });

            // Radar registration runs before the fingerprint entry; both calls pass null for their
            // second argument.
            _assetRadarManager.AddAssetAsAssetRadarDevice(asset, null, myDevice.IpAddressV6);
            _recognitionManager.AddAssetAsFingerPrintIfNotExists(asset, null);
		}

		/// <summary>
		/// Entry point for enriching a scan. The order matters: the type step writes
		/// myDevice.AssetType, and the OS step later reads that value in
		/// GetRalvorixDetectedOperatingSystem, so a switched type changes which OS branch runs.
		/// </summary>
		public void ReplaceFieldsFromRecognition(IAsset myDevice)
        {
            string assetMacAddress = GetAssetMac(myDevice);
            PrineMex.Domain.Recognition.DeviceRecognition recognition = _recognitionManager.GetRecognizedDevice(assetMacAddress);
            // With no recognized device for this MAC, the scan is left untouched.
            if (recognition != null)
			{
                ReplaceFieldsFromRecognition_AssetTypeAndCustomAsset(assetMacAddress, myDevice, recognition);
                UpdateAssetCustomWithFingData(assetMacAddress, myDevice, recognition);
                ReplaceFieldsFromRecognition_AppAssetIfNull(assetMacAddress, myDevice, recognition);
			}
        }

        #endregion API

        #region RegonitionToRalvorixMapping
        /// <summary>
        /// Fills empty OS data only when the recognized OS name is present and known to
        /// _operatingSystemMap; either failure returns before any database lookup.
        /// </summary>
        private void ReplaceFieldsFromRecognition_AppAssetIfNull(string assetMacAddress, IAsset myDevice, PrineMex.Domain.Recognition.DeviceRecognition recognition)
		{
			if (string.IsNullOrEmpty(recognition.OsName))
			{
				return;
			}
			if (!_operatingSystemMap.ContainsKey(recognition.OsName))
			{
				Logging.LogSection(LogSection.Scan, LogLevel.INFO, "The OS with name " + recognition.OsName + " could not be mapped to a known OS");
				return;
			}

			// Looks up the stored asset by the scan's unique key first, then retries using the MAC
			// as the key; dbAsset stays null if neither matches.
			PrineMex.Domain.Asset dbAsset = _assetRepository.GetAssetByAssetUnique(myDevice.AssetUnique, null) ?? _assetRepository.GetAssetByAssetUnique(assetMacAddress, null);

			int? assetId = GetAssetId(myDevice, dbAsset);

			OsFamily ralvorixOS = GetRalvorixDetectedOperatingSystem(myDevice, dbAsset, assetId);
			OsFamily recognitionOS = _operatingSystemMap[recognition.OsName];

			// Compares the OS family inferred from scan and stored data with the recognized family
			// to decide which records may be filled.
			CompareOSfromRalvorixTORecognition(ralvorixOS, recognitionOS, recognition, myDevice, assetMacAddress, dbAsset, assetId);
		}

		/// <summary>
		/// Updates run only when both sides agree on Linux, Mac or ChromeOS, or when the scan side
		/// is Other. Matching Windows only logs, and any other mismatch only logs, so recognition
		/// never fills data for a device the scan places in a different family.
		/// </summary>
		private void CompareOSfromRalvorixTORecognition(OsFamily ralvorixOS, OsFamily recognitionOS, PrineMex.Domain.Recognition.DeviceRecognition recognition, IAsset myDevice, string assetMacAddress, PrineMex.Domain.Asset dbAsset, int? assetId)
		{
			if (ralvorixOS == OsFamily.Windows && recognitionOS == OsFamily.Windows)
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "Windows detected on both Ralvorix and Recognition data for asset with MAC " + assetMacAddress + ".");
			}
			else if (ralvorixOS == OsFamily.Linux && recognitionOS == OsFamily.Linux)
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "Linux detected on both Ralvorix and Recognition data for asset with MAC " + assetMacAddress + ".");
				UpdateAsset(recognition, dbAsset, assetMacAddress);
				UpdateLinux(recognition, assetId, myDevice);
			}
			else if (ralvorixOS == OsFamily.Mac && recognitionOS == OsFamily.Mac)
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "MacOS detected on both Ralvorix and Recognition data for asset with MAC " + assetMacAddress + ".");
				UpdateAsset(recognition, dbAsset, assetMacAddress);
				UpdateMac(recognition, assetId, myDevice);
			}
			else if (ralvorixOS == OsFamily.ChromeOS && recognitionOS == OsFamily.ChromeOS)
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "ChromeOS detected on both Ralvorix and Recognition data for asset with MAC " + assetMacAddress + ".");
				UpdateAsset(recognition, dbAsset, assetMacAddress);
				UpdateChromeOs(recognition, assetId, myDevice);
			}
			else if (ralvorixOS == OsFamily.Other)
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "Other OS detected on Ralvorix for asset with MAC " + assetMacAddress + ".");
				if (recognitionOS != OsFamily.Windows)
				{
					UpdateAsset(recognition, dbAsset, assetMacAddress);
				}
				switch (recognitionOS)
				{
					case OsFamily.Linux:
						UpdateLinux(recognition, assetId, myDevice);
						break;
					case OsFamily.Mac:
						UpdateMac(recognition, assetId, myDevice);
						break;
					case OsFamily.ChromeOS:
						UpdateChromeOs(recognition, assetId, myDevice);
						break;
				}
			}
			else
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, $"Mismatch between detected OS from ralvorix ({ralvorixOS}) and detected OS from Recognition data ({recognitionOS}) for asset with MAC {assetMacAddress}.");
			}
		}

		/// <summary>
		/// Fills empty Version, BuildNumber and OScode on the stored asset and saves once if any
		/// changed. The single | is not short-circuit and binds tighter than &amp;&amp;, so with a
		/// non-null dbAsset all three fillers run even after the first reports a change; a null
		/// dbAsset skips them all.
		/// </summary>
		private void UpdateAsset(PrineMex.Domain.Recognition.DeviceRecognition recognition, PrineMex.Domain.Asset dbAsset, string assetMacAddress)
		{
			if (dbAsset != null &&
				UpdateFieldVersionEmpty(recognition, dbAsset, assetMacAddress) |
				UpdateFieldBuildNumberEmpty(recognition, dbAsset, assetMacAddress) |
				ReplaceFieldOsCodeEmpty(recognition, dbAsset, assetMacAddress))
			{
				_assetRepository.UpdateAndSave(dbAsset, null);
			}
		}

		/// <summary>
		/// Checks run in a fixed priority: the Windows-like type set, then Linux, then Mac, each
		/// matching either the scan or the stored asset. ChromeOS is matched only on the scan type.
		/// Only when none match does it query the family repositories by asset id, in the order
		/// ChromeOS, Linux, Mac, falling back to Other. For example, a scan typed Linux on a stored
		/// asset of a Windows-like type returns Windows, because that check comes first.
		/// </summary>
		private OsFamily GetRalvorixDetectedOperatingSystem(IAsset myDevice, PrineMex.Domain.Asset dbAsset, int? assetId)
		{
			if (myDevice != null && _assetTypesOverridableInRecognition.Contains(myDevice.AssetType) ||
				dbAsset != null && _assetTypesOverridableInRecognition.Contains(dbAsset.Assettype))
			{
				return OsFamily.Windows;
			}
			if (myDevice != null && myDevice.AssetType == AssetTypes.Linux ||
				dbAsset != null && dbAsset.Assettype == AssetTypes.Linux)
			{
				return OsFamily.Linux;
			}
			if (myDevice != null && myDevice.AssetType == AssetTypes.Mac ||
				dbAsset != null && dbAsset.Assettype == AssetTypes.Mac)
			{
				return OsFamily.Mac;
			}
			else if (myDevice != null && myDevice.AssetType == AssetTypes.ChromeOS)
			{
				return OsFamily.ChromeOS;
			}
			else
			{
				if (assetId.HasValue && _chromeOsRepository.Any(x => x.AssetId == assetId, null))
				{
					return OsFamily.ChromeOS;
				}
				else if (assetId.HasValue && _linuxSystemRepository.Any(x => x.AssetId == assetId, null))
				{
					return OsFamily.Linux;
				}
				else if (assetId.HasValue && _macOsInfoRepository.Any(x => x.AssetId == assetId, null))
				{
					return OsFamily.Mac;
				}
			}
			return OsFamily.Other;
		}

		/// <summary>
		/// A numeric AssetID on the scan wins over the stored asset's Id; for "42" the result is
		/// 42, while for a non-numeric or empty AssetID the result is dbAsset.Id, or null when
		/// dbAsset is null.
		/// </summary>
		private static int? GetAssetId(IAsset myDevice, PrineMex.Domain.Asset dbAsset)
		{
			int? assetId = null;
			if (int.TryParse(myDevice.AssetID, out int assetIdParsed))
			{
				assetId = assetIdParsed;
			}

			return assetId ?? dbAsset?.Id;
		}

		/// <summary>
		/// Without an asset id nothing is written. An existing release value is never overwritten;
		/// a missing row is created with just the asset id.
		/// </summary>
		private void UpdateLinux(PrineMex.Domain.Recognition.DeviceRecognition recognition, int? assetId, IHasLoggingDescription hasLoggingDesc)
		{
			if (assetId.HasValue)
			{
				using (IDbContext context = _dbContextFactory.Create(321))
				{
					LinuxSystem currentLinux = _linuxSystemRepository.FirstOrDefault(x => x.AssetId == assetId, context) ?? new LinuxSystem { AssetId = assetId.Value };
					if (string.IsNullOrEmpty(currentLinux.OsRelease))
					{
						// Builds the release from name and version, for example OsName "Linux
						// Ubuntu" with OsVersion "22" gives "Linux Ubuntu 22"; an empty version
						// leaves just the name.
						string osrelease = recognition.OsName;
						if (!string.IsNullOrEmpty(recognition.OsVersion))
						{
							osrelease = osrelease + " " + recognition.OsVersion;
						}

						currentLinux.OsRelease = osrelease;
						currentLinux.LastChanged = _dateTimeService.GetDatabaseDateTime();
						// A record that has not been saved yet has Id 0, which selects the
						// "Adding" wording for the log.
						string mode = currentLinux.Id == 0 ? "Adding" : "Updating";

						Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, hasLoggingDesc, $"{mode} LinuxSystem with OS release {osrelease}");

						// The same context is used for the lookup and the save.
						_linuxSystemRepository.AddOrUpdateAndSave(currentLinux, context);
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as UpdateLinux, applied to SystemVersion: written only when empty, with a
		/// new row created for an asset that has none.
		/// </summary>
		private void UpdateMac(PrineMex.Domain.Recognition.DeviceRecognition recognition, int? assetId, IHasLoggingDescription hasLoggingDesc)
		{
			if (assetId.HasValue)
			{
				using (IDbContext context = _dbContextFactory.Create(350))
				{
					MacOsInfo currentMac = _macOsInfoRepository.FirstOrDefault(x => x.AssetId == assetId, context) ?? new MacOsInfo { AssetId = assetId.Value };
					if (string.IsNullOrEmpty(currentMac.SystemVersion))
					{
						string systemVersion = recognition.OsName;
						if (!string.IsNullOrEmpty(recognition.OsVersion))
						{
							systemVersion = systemVersion + " " + recognition.OsVersion;

							// The build is appended only inside the version branch, so OsName
							// "macOS", version "14" and build "B" give "macOS 14 B", while an
							// empty version drops the build and gives just "macOS".
							if (!string.IsNullOrEmpty(recognition.OsBuild))
							{
								systemVersion = systemVersion + " " + recognition.OsBuild;
							}
						}

						currentMac.SystemVersion = systemVersion;
						currentMac.LastChanged = _dateTimeService.GetDatabaseDateTime();
						string mode = currentMac.Id == 0 ? "Adding" : "Updating";

						Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, hasLoggingDesc, $"{mode} MacOsInfo with OS release: {systemVersion}");

						_macOsInfoRepository.AddOrUpdateAndSave(currentMac, context);
					}
				}
			}
		}

		/// <summary>
		/// Opens a context only if there is an asset id and at least one of version, brand or model
		/// to offer. New rows start with empty DeviceId, SerialNumber and Status strings rather
		/// than null.
		/// </summary>
		private void UpdateChromeOs(PrineMex.Domain.Recognition.DeviceRecognition recognition, int? assetId, IHasLoggingDescription hasLoggingDesc)
		{
			if (assetId.HasValue && (!string.IsNullOrEmpty(recognition.OsVersion) || !string.IsNullOrEmpty(recognition.Brand) || !string.IsNullOrEmpty(recognition.Model)))
			{
				using (IDbContext context = _dbContextFactory.Create(382))
				{
					ChromeOs currentChromeOsInfo = _chromeOsRepository.FirstOrDefault(x => x.AssetId == assetId, context) ?? new ChromeOs { AssetId = assetId.Value, DeviceId = string.Empty, SerialNumber = string.Empty, Status = string.Empty };

					// The | keeps both fillers running so version and model can be filled in the
					// same pass, with one save if either changed.
					if(UpdateChromeOsVersionIfEmpty(currentChromeOsInfo, recognition, hasLoggingDesc) |
						UpdateChromeOsModelIfEmpty(currentChromeOsInfo, recognition, hasLoggingDesc))
					{
						_chromeOsRepository.AddOrUpdateAndSave(currentChromeOsInfo, context);
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when it wrote a version into an empty OsVersion.
		/// </summary>
		private bool UpdateChromeOsVersionIfEmpty(ChromeOs currentChromeOsInfo, PrineMex.Domain.Recognition.DeviceRecognition recognition, IHasLoggingDescription hasLoggingDesc)
		{
			bool changed = false;

			if (string.IsNullOrEmpty(currentChromeOsInfo.OsVersion) && !string.IsNullOrEmpty(recognition.OsVersion))
			{
				string version = recognition.OsVersion;
				// Build is joined with a dot, so version "120" and build "6099" give "120.6099".
				if (!string.IsNullOrEmpty(recognition.OsBuild))
					version = version + "." + recognition.OsBuild;

				currentChromeOsInfo.OsVersion = version;

				string mode = currentChromeOsInfo.Id == 0 ? "Adding" : "Updating";
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, hasLoggingDesc, $"{mode} ChromeOsInfo with OS Version: {version}");
				currentChromeOsInfo.LastChanged = _dateTimeService.GetDatabaseDateTime();

				changed = true;
			}

			return changed;
		}

		/// <summary>
		/// Returns true only when it wrote a model into an empty Model field.
		/// </summary>
		private bool UpdateChromeOsModelIfEmpty(ChromeOs currentChromeOsInfo, PrineMex.Domain.Recognition.DeviceRecognition recognition, IHasLoggingDescription hasLoggingDesc)
		{
			bool changed = false;
			if(string.IsNullOrEmpty(currentChromeOsInfo.Model))
			{
				if (!string.IsNullOrEmpty(recognition.Brand) || !string.IsNullOrEmpty(recognition.Model))
				{
					var modelList = new List<string>();
					if (!string.IsNullOrEmpty(recognition.Brand))
						modelList.Add(recognition.Brand);
					if (!string.IsNullOrEmpty(recognition.Model))
						modelList.Add(recognition.Model);
					// Brand and model are joined with a space, skipping whichever is empty; brand
					// "Acme" and model "X1" give "Acme X1", and model alone gives "X1".
					currentChromeOsInfo.Model = string.Join(" ", modelList);

					string mode = currentChromeOsInfo.Id == 0 ? "Adding" : "Updating";
					Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, hasLoggingDesc, $"{mode} ChromeOsInfo with Model: {currentChromeOsInfo.Model}");
					currentChromeOsInfo.LastChanged = _dateTimeService.GetDatabaseDateTime();

					changed = true;
				}
			}
			return changed;
		}

		/// <summary>
		/// Skips all work when recognition offers neither model nor brand.
		/// </summary>
		private void UpdateAssetCustomWithFingData(string assetMacAddress, IAsset myDevice, PrineMex.Domain.Recognition.DeviceRecognition recognition)
		{
			if (string.IsNullOrEmpty(recognition.Model) && string.IsNullOrEmpty(recognition.Brand))
			{
				return;
			}
				using (IDbContext context = _dbContextFactory.Create(444))
				{
					// assetCustom stays null when AssetID is not an integer or no custom row is
					// found; it is passed on as null to both replacers.
					AssetCustom assetCustom = null;
					if (int.TryParse(myDevice.AssetID, out int assetId))
					{
						assetCustom = _assetCustomRepository.GetByAssetId(assetId, context);
					}
					// Non-short-circuit | so the manufacturer is offered even when the model
					// already changed; the custom row is saved once if either replacer reports a
					// change.
					if (ReplaceEmptyModelFromRecognition(assetMacAddress, myDevice, recognition, assetCustom) |
						ReplaceEmptyBrandFromRecognition(assetMacAddress, myDevice, recognition, assetCustom))
					{
						_assetCustomRepository.UpdateAndSave(assetCustom, context);
					}
				}
        }

		/// <summary>
		/// The replacer receives the lock flag, the recognized value, the current scan and custom
		/// values, and setters for both targets; its result reports whether anything changed.
		/// </summary>
		private bool ReplaceEmptyModelFromRecognition(string assetMacAddress, IAsset myDevice, PrineMex.Domain.Recognition.DeviceRecognition recognition, AssetCustom assetCustom)
		{
			var model = new AssetCustomFieldReplacer(
				assetMacAddress,
				myDevice,
				assetCustom?.ModelLock,
				recognition.Model,
				myDevice.Model,
				assetCustom?.Model,
				(string val) => myDevice.Model = val,
				(string val) => assetCustom.Model = val,
				"model",
				assetCustom,
				_dateTimeService);
			return model.ReplaceWhenEmpty();
		}

		/// <summary>
		/// Mirrors ReplaceEmptyModelFromRecognition for the manufacturer, fed from the recognized
		/// brand and the manufacturer lock.
		/// </summary>
		private bool ReplaceEmptyBrandFromRecognition(string assetMacAddress, IAsset myDevice, PrineMex.Domain.Recognition.DeviceRecognition recognition, AssetCustom assetCustom)
		{
			var manufacturer = new AssetCustomFieldReplacer(
				assetMacAddress,
				myDevice,
				assetCustom?.ManufacturerLock,
				recognition.Brand,
				myDevice.Manufacturer,
				assetCustom?.Manufacturer,
				(string val) => myDevice.Manufacturer = val,
				(string val) => assetCustom.Manufacturer = val,
				"manufacturer",
				assetCustom,
				_dateTimeService);
			return manufacturer.ReplaceWhenEmpty();
		}

		/// <summary>
		/// Changes only the in-memory scan type; nothing is saved here. Both conditions must hold:
		/// the scanned type is replaceable and the recognized type is not in the excluded set.
		/// </summary>
		private void ReplaceFieldsFromRecognition_AssetTypeAndCustomAsset(string assetMacAddress, IAsset myDevice, PrineMex.Domain.Recognition.DeviceRecognition recognition)
		{
			var oldType = myDevice.AssetType;

			if (CanAssetTypeBeOverriden(myDevice.AssetType) && CanAssetTypeBeOverriddenByRecognition(recognition.Type))
			{
				myDevice.AssetType = recognition.Type;
			}

			// Logs only an actual change, so an allowed replacement with the same type stays
			// quiet.
			if (oldType != myDevice.AssetType)
			{
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, myDevice, $"Recognition switched type from {oldType} to {myDevice.AssetType} for asset being scanned with MAC {assetMacAddress}");
			}
		}

		/// <summary>
		/// The OS code takes the raw recognition name, such as "Linux Ubuntu", not the mapped
		/// family, and is written only when empty.
		/// </summary>
		private bool ReplaceFieldOsCodeEmpty(PrineMex.Domain.Recognition.DeviceRecognition recognition, PrineMex.Domain.Asset dbAsset, string assetMacAddress)
		{
			if (string.IsNullOrEmpty(dbAsset.OScode) && !string.IsNullOrEmpty(recognition.OsName))
			{
				dbAsset.OScode = recognition.OsName;
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "Recognition changed empty OScode field to " + dbAsset.OScode + " for asset in DB with MAC " + assetMacAddress);
				dbAsset.LastChanged = _dateTimeService.GetDatabaseDateTime();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the recognized version only into an empty Version; the change also refreshes
		/// LastChanged.
		/// </summary>
		private bool UpdateFieldVersionEmpty(PrineMex.Domain.Recognition.DeviceRecognition recognition, PrineMex.Domain.Asset dbAsset, string assetMacAddress)
		{
			if (string.IsNullOrEmpty(dbAsset.Version) && !string.IsNullOrEmpty(recognition.OsVersion))
			{
				dbAsset.Version = recognition.OsVersion;
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "Recognition changed empty version field to " + dbAsset.Version + " for asset in DB with MAC " + assetMacAddress);
				dbAsset.LastChanged = _dateTimeService.GetDatabaseDateTime();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the recognized build only into an empty BuildNumber; the change also refreshes
		/// LastChanged.
		/// </summary>
		private bool UpdateFieldBuildNumberEmpty(PrineMex.Domain.Recognition.DeviceRecognition recognition, PrineMex.Domain.Asset dbAsset, string assetMacAddress)
		{
			if (string.IsNullOrEmpty(dbAsset.BuildNumber) && !string.IsNullOrEmpty(recognition.OsBuild))
			{
				dbAsset.BuildNumber = recognition.OsBuild;
				Logging.LogSection(LogSection.Scan, LogLevel.DEBUG, "Recognition changed empty build number field to " + dbAsset.BuildNumber + " for asset in DB with MAC " + assetMacAddress);
				dbAsset.LastChanged = _dateTimeService.GetDatabaseDateTime();
				return true;
			}
			return false;
		}

		private bool CanAssetTypeBeOverriden(AssetTypes assetType)
		{
			return _assetTypesOverrideableByRecognition.Contains(assetType);
		}

		private bool CanAssetTypeBeOverriddenByRecognition(AssetTypes assetType)
		{
			return !_orginalAssetTypesThatOverrideRecognition.Contains(assetType);
		}

		/// <summary>
		/// The same MAC is used as the recognition lookup key and in every log line, so both API
		/// methods resolve the device identically.
		/// </summary>
		private static string GetAssetMac(IAsset myDevice)
		{
			string myDeviceMac = myDevice.Mac;
			if (string.IsNullOrEmpty(myDeviceMac))
			{
				myDeviceMac = myDevice.MacAddresses.GetFirst();
			}
			return  myDeviceMac;
		}

		#endregion

		#region OsFamily

		/// <summary>
		/// Internal family used only to compare scan-side and recognition-side OS guesses; Other is
		/// the default value and the fallback when nothing matches.
		/// </summary>
		private enum OsFamily
		{
			Other,
			Windows,
			Linux,
			Mac,
			ChromeOS,
			IOS,
			Android
		}

		#endregion
	}
}
