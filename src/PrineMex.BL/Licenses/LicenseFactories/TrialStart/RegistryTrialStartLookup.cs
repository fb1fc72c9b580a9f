/*
 * Reads an encoded trial start from the configured registry key and turns it into a date. If the
 * key holds no value, a new one is generated first. The connection argument is not used. Any
 * exception, and any value that won't decode or parse, gives null.
 */
using System;
using System.Data;
using System.Globalization;
using PrineMex.BL.Registry;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.License.TrialStart;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Licenses.LicenseFactories.TrialStart
{
    public class RegistryTrialStartLookup : ITrialStartLookup
    {
        private readonly string _registryKey;
        private readonly IPasswordEncoder _staticKeyDecoder;

        public RegistryTrialStartLookup(string registryKey, IPasswordEncoder staticKeyDecoder)
        {
            _registryKey = registryKey;
            _staticKeyDecoder = staticKeyDecoder;
        }

        public DateTime? GetTrialStart(IDbConnection connection)
        {
            try
            {
                var dateString = Registry3264Bit.GetDateFromRegistry(_registryKey, _staticKeyDecoder);
                // A missing or blank value leads to GenerateTrial being called with a null date.
                // The string it returns is then parsed in place of the stored one.
                if (string.IsNullOrWhiteSpace(dateString))
                {
                    dateString = Registry3264Bit.GenerateTrial(_registryKey, _staticKeyDecoder, null);
                }
                return ParseTrialStart(dateString);
            }
            catch (Exception e)
            {
                Logging.DBG(e, @"Exception occurred during RegistryTrialStartLookup");
                return null;
            }
        }

        private DateTime? ParseTrialStart(string dateString)
        {
            try
            {
                // A blank result from GenerateTrial also gives null here, without trying to decode
                // it.
                if (string.IsNullOrWhiteSpace(dateString))
                {
                    return null;
                }
                // The string is decoded with the same IPasswordEncoder and must then match
                // yyyyMMdd hh:mm:ss exactly in the invariant culture. A mismatch gives null, and a
                // decoder exception is caught below.
                return DateTime.TryParseExact(_staticKeyDecoder.DecodePassword(dateString), @"yyyyMMdd hh:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt) ? (DateTime?)dt : null;
            }
            catch (Exception e)
            {
                Logging.DBG(e, @"Exception occurred while parsing the registry trial start");
                return null;
            }
        }
    }
}
