/*
 * Reads and records the negotiated-terms state for the system. HasNegotiatedTerms first honours an
 * explicit No in the stored config. It then compares a SHA-512-based transform of the license's
 * email domain, and then of its order reference, against keys from OrderKeys, and returns true on
 * either match. The two update methods change stored rows through the repositories and then
 * refresh the matching cache item. Every call works only on the IDbContext passed in.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using EntityFramework.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;

namespace PrineMex.Recognition
{
	public class NegotiatedTermsManager : INegotiatedTermsManager
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IScanConfig _scanConfig;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ISystemConfigRepository _configRepo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ISystemUpdateRepository _systemUpdateRepository;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IAsServerRepository _asServerRepository;

		#endregion Fields

		#region Construction

		public NegotiatedTermsManager(IScanConfig scanConfig, ISystemConfigRepository configRepo, ISystemUpdateRepository systemUpdateRepository, IAsServerRepository asServerRepository)
		{
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
			_configRepo = configRepo ?? throw new ArgumentNullException(nameof(configRepo));
			_systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
		}

		#endregion Construction

		#region Methods

		public void DisableDeviceRecognitionForAllScanServers(IDbContext dbContext)
		{
			// When no server has recognition enabled, the method returns before touching the
			// cache.
			var asServers = _asServerRepository.FindBy(s => s.EnableAssetRecognition == true, dbContext);

			if (!asServers.Any())
			{
				return;
			}

			foreach (var server in asServers)
			{
				server.EnableAssetRecognition = false;
				// Each server is saved on its own, and the cache refresh below runs once after all
				// of them.
				_asServerRepository.UpdateAndSave(server, dbContext);
			}

			_systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.AsServer);
		}

		public void UpdateNegotiatedTermsIfNotSet(IDbContext dbContext)
		{
			var systemConfig = _configRepo.GetConfig(dbContext);

			// Only an unset value becomes Pending; any stored value, and the cache, is left
			// unchanged.
			if (!systemConfig.NegotiatedTerms.HasValue)
			{
				systemConfig.NegotiatedTerms = NegotiatedTerms.Pending;
				_configRepo.UpdateAndSave(systemConfig, dbContext);
				_systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.NegotiatedTermsChecked);
			}
		}

		public bool HasNegotiatedTerms(IDbContext dbContext)
		{
			var systemConfig = _configRepo.GetConfig(dbContext);

			// An explicit No wins over any license match below.
			if (systemConfig.NegotiatedTerms.HasValue && systemConfig.NegotiatedTerms.Value == NegotiatedTerms.No)
			{
				return false;
			}

			if (!string.IsNullOrEmpty(_scanConfig.LicenseCache.License.OrderedByEmail) && _scanConfig.LicenseCache.License.OrderedByEmail.Contains("@"))
			{
				var orderedByEmail = _scanConfig.LicenseCache.License.OrderedByEmail;
				// Takes the text after the first '@': for "a@b@c" this is "b".
				var domain = orderedByEmail.Split('@')[1];

				if (DoesTransformMatch(OrderKeys.EmailDomainKey(), domain))
				{
					return true;
				}
			}

			if (!string.IsNullOrEmpty(_scanConfig.LicenseCache.License.OrderReference) && DoesTransformMatch(OrderKeys.OrderReferenceKey(), _scanConfig.LicenseCache.License.OrderReference))
			{
				return true;
			}

			return false;
		}

		private static bool DoesTransformMatch(string match, string value)
		{
			// Appends a fixed six-byte suffix to the UTF-8 bytes of value, hashes them, and
			// compares the result with the given key by exact string equality.
			return Transform(value, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }) == match;
		}

		private static string Transform(string input, byte[] arbitraryValue)
		{
			var combined = Encoding.UTF8.GetBytes(input).Concat(arbitraryValue).ToArray();
			var shaM = new SHA512Managed();
			// The 64-byte SHA-512 digest is decoded back into text as UTF-8, and that string is
			// what callers compare.
			var mixed = shaM.ComputeHash(combined);
			var res = Encoding.UTF8.GetString(mixed);
			return res;
		}

		#endregion Methods
	}
}
