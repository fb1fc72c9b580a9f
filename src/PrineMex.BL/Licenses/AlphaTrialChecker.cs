/*
 * Decides whether an alpha trial is still valid from an encoded start date kept in the registry
 * value LSalpha. While alphaFunctionalityStillRequired is false, IsValidAlphaDate returns true
 * without reading anything. Otherwise it reads and decodes the stored date and accepts it when
 * that date is not after today's database date and today falls before a fixed cutoff day. On
 * success it rewrites the value with today. Reading and writing use the same encoder, so the
 * stored text stays decodable.
 */
using System;
using System.Globalization;
using PrineMex.BL.Registry;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;
using Microsoft.Win32;

namespace PrineMex.BL.Licenses {
	public class AlphaTrialChecker : IAlphaTrialChecker {
		private bool alphaFunctionalityStillRequired;
		private readonly IPasswordEncoder staticKeyDecoder;
		private readonly IDateTimeService dateTimeService;

		public AlphaTrialChecker(IPasswordEncoder staticKeyDecoder,IDateTimeService dateTimeService) {
			this.staticKeyDecoder = staticKeyDecoder ?? throw new ArgumentNullException(nameof(staticKeyDecoder));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

		public bool IsValidAlphaDate() {
			if (!this.alphaFunctionalityStillRequired) {
				return true;
			}

			DateTime? date = GetAlphaStartDateFromRegistry("LSalpha");

			if (!date.HasValue) {
				return false;
			}

			bool alphaIsValid = false;

			var now = this.dateTimeService.GetDatabaseDateTime();
			// Dates are compared by day only. A start date before today passes while today is
			// before the cutoff day, but fails on the cutoff day itself.
			var expirationTime = new DateTime(2020, 10, 1);

			if(date.Value.Date <= now.Date && now.Date < expirationTime.Date) {
				alphaIsValid = true;

				// Storing today means that a later run whose database clock reports an earlier day
				// finds a start date after "now" and fails.
				UpdateAlphaDate(now);
			}

			return alphaIsValid;
		}

		private void UpdateAlphaDate(DateTime value) {
			// On 64-bit systems the 32-bit registry view is opened. If opening fails, the error is
			// logged and nothing is written.
			RegistryKey registryKey = null;
			try {
				if (Registry3264Bit.Is64BitArchitecture()) {
					registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Ralvorix", true);
				}
				else {
					registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ralvorix", true);
				}
			}
			catch (Exception x) {
				Logging.DBG(x, @"Cannot check registry on this system, opening HKLM\SOFTWARE\Ralvorix");
			}

			if(registryKey != null) {
				string sD = value.ToString("yyyyMMdd");
				try {
					// If encoding throws, the plain eight-digit text is written instead.
					sD = this.staticKeyDecoder.EncodePassword(sD);
				}
				catch (Exception error) {
					Logging.DBG(error, @"Cannot encode the value of the alpha day in registry" + sD);
				}

				registryKey.SetValue("LSalpha", sD, RegistryValueKind.String);
				registryKey.Close();
				registryKey.Dispose();
			}
		}

		/// <summary>
		/// Returns null for a missing or blank value, and also when the decoded text is not a valid
		/// date.
		/// </summary>
		public DateTime? GetAlphaStartDateFromRegistry(string registryKey) {
			string value = Registry3264Bit.GetDateFromRegistry(registryKey,this.staticKeyDecoder);

			if (string.IsNullOrWhiteSpace(value)) {
				return null;
			}
			return GetAlphaStartDate(value);
		}

		private DateTime? GetAlphaStartDate(string registryStartupDate) {
			DateTime startupDate;
			// The decoded text must be exactly eight digits in year, month, day order and is
			// parsed with invariant culture; an exception from DecodePassword is not caught here.
			if (DateTime.TryParseExact(this.staticKeyDecoder.DecodePassword(registryStartupDate), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out startupDate)) {
				return startupDate;
			}

			return null;
		}
	}
}
