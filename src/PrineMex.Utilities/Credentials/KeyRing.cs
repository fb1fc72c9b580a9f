using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The credentials to try against one device, grouped by credential family. Credentials keep the order they were
    /// added in (a credential linked in several ways shows up more than once); GivePriority puts the one that worked
    /// last in front of its family.
    /// </summary>
    public class KeyRing
    {
        private readonly object _sync = new object();
        private readonly List<ICredential> _credentials = new List<ICredential>();
        private readonly Dictionary<CredentialFamily, int> _priority = new Dictionary<CredentialFamily, int>();

        public int Count
        {
            get
            {
                lock (_sync)
                    return _credentials.Count;
            }
        }

        /// <summary>Adds one credential; null is ignored.</summary>
        public void Add(ICredential credential)
        {
            if (credential == null)
                return;
            lock (_sync)
                _credentials.Add(credential);
        }

        /// <summary>Adds the credentials in their order; a null list or null entries are ignored.</summary>
        public void Add(IEnumerable<ICredential> credentials)
        {
            if (credentials == null)
                return;
            foreach (var credential in credentials.ToList())
                Add(credential);
        }

        /// <summary>Adds everything another ring holds, with its priorities.</summary>
        public void AddAll(KeyRing other)
        {
            if (other == null)
                return;
            Add(other.GetData());
            lock (other._sync)
            lock (_sync)
            {
                foreach (var pair in other._priority)
                    _priority[pair.Key] = pair.Value;
            }
        }

        public void ClearAll()
        {
            lock (_sync)
            {
                _credentials.Clear();
                _priority.Clear();
            }
        }

        /// <summary>The credential with this id goes first when the family is asked for.</summary>
        public void GivePriority(CredentialFamily family, int credentialId)
        {
            lock (_sync)
                _priority[family] = credentialId;
        }

        /// <summary>All credentials, in the order added.</summary>
        public List<ICredential> GetData()
        {
            lock (_sync)
                return _credentials.ToList();
        }

        /// <summary>The credentials of one family, the prioritised one first.</summary>
        public List<ICredential> Get(CredentialFamily family)
        {
            lock (_sync)
            {
                var list = _credentials.Where(c => FamiliesOf(c.Type).Contains(family)).ToList();
                if (_priority.TryGetValue(family, out var id))
                    list = list.Where(c => c.ID == id).Concat(list.Where(c => c.ID != id)).ToList();
                return list;
            }
        }

        /// <summary>The credentials of one type, in the order added.</summary>
        public List<ICredential> Get(CredentialType type)
        {
            lock (_sync)
                return _credentials.Where(c => c.Type == type).ToList();
        }

        /// <summary>
        /// Windows credentials serve both Windows (WMI, shares) and Active Directory; SNMP, SSH and VMware types their
        /// own family.
        /// </summary>
        private static IEnumerable<CredentialFamily> FamiliesOf(CredentialType type)
        {
            if (type == CredentialType.Windows)
                return new[] { CredentialFamily.WINDOWS, CredentialFamily.Active_Directory };
            var name = type.ToString();
            if (name.StartsWith("SNMP", StringComparison.OrdinalIgnoreCase))
                return new[] { CredentialFamily.SNMP };
            if (name.StartsWith("SSH", StringComparison.OrdinalIgnoreCase))
                return new[] { CredentialFamily.SSH };
            if (name.StartsWith("VMWARE", StringComparison.OrdinalIgnoreCase))
                return new[] { CredentialFamily.VMWARE };
            return new CredentialFamily[0];
        }
    }
}
