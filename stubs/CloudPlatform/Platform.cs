// Cloud platform stand-in: the platform's accounts, sites, installations and tokens, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace CloudPlatform
{
    /// <summary>
    /// What the platform knows: the accounts that may sign in (from --account), the sites they link
    /// installations to (from --site), the installations and the tokens handed out.
    /// </summary>
    public class Platform
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, object> _tokens = new Dictionary<string, object>();

        public Platform(Dictionary<string, string> accounts, IEnumerable<string> siteNames, string environment)
        {
            Accounts = accounts;
            Sites = siteNames.Select(n => (Id: Guid.NewGuid(), Name: n)).ToList();
            Environment = environment;
        }

        public Dictionary<string, string> Accounts { get; }
        public List<(Guid Id, string Name)> Sites { get; }
        public string Environment { get; }
        public List<Installation> Installations { get; } = new List<Installation>();

        public static string NewSecret()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        }

        /// <summary>A new bearer token for a signed-in account (its e-mail) or an installation.</summary>
        public string IssueToken(object owner)
        {
            string token = NewSecret();
            lock (_lock) _tokens[token] = owner;
            return token;
        }

        /// <summary>The owner of a bearer token ("Bearer x" or "x"), or null.</summary>
        public object Owner(string authorization)
        {
            if (string.IsNullOrWhiteSpace(authorization)) return null;
            string token = authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? authorization.Substring(7).Trim() : authorization.Trim();
            lock (_lock) return _tokens.TryGetValue(token, out object owner) ? owner : null;
        }

        public Installation ByClient(string clientId, string clientSecret)
        {
            lock (_lock) return Installations.FirstOrDefault(i => i.ClientId == clientId && i.ClientSecret == clientSecret);
        }

        public Installation ByKey(Guid installKey)
        {
            lock (_lock) return Installations.FirstOrDefault(i => i.InstallKey == installKey);
        }

        public void Add(Installation installation)
        {
            lock (_lock) Installations.Add(installation);
        }

        public void Remove(Installation installation)
        {
            lock (_lock)
            {
                Installations.Remove(installation);
                foreach (string token in _tokens.Where(t => t.Value == installation).Select(t => t.Key).ToList()) _tokens.Remove(token);
            }
        }
    }
}
