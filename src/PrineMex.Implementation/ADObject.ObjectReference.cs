using System;
using PrineMex.Utilities;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        /// <summary>
        /// A small reference to an object written to the database. Equality uses domain and account
        /// name without case, while ordering uses the database id.
        /// </summary>
        private sealed class ObjectReference : IComparable
        {
            private readonly string _sAMAccountName;
            private readonly string _Domain;
            private readonly string _SubtypeTableName;
            private readonly int _Id;
            private readonly DateTime _addedAt = _dateTimeService.GetDatabaseDateTime();

            public ObjectReference(ADObject x)
            {
                _Domain = x.Domain;
                _sAMAccountName = x.sAMAccountName;
                _SubtypeTableName = x.SubtypeTableName;
                _Id = x.objectId;
            }

            private static readonly IDateTimeService _dateTimeService = DiContainer.GetInstance<IDateTimeService>();

            public string GetAccountName()
            {
                return _sAMAccountName;
            }

            public string GetDomainName()
            {
                return _Domain;
            }

            public string GetTableName()
            {
                return _SubtypeTableName;
            }

            public int GetObjectId()
            {
                return _Id;
            }

            public override bool Equals(object obj)
            {
                var other = obj as ObjectReference;
                if (obj == null) return false;
                return (string.Equals(GetDomainName(), other.GetDomainName(), StringComparison.InvariantCultureIgnoreCase) && string.Equals(GetAccountName(), other.GetAccountName(), StringComparison.InvariantCultureIgnoreCase));
            }

            public override int GetHashCode()
            {
                return ToString().ToLowerInvariant().GetHashCode();
            }

            public int CompareTo(object obj)
            {
                return GetObjectId().CompareTo(((ObjectReference) obj).GetObjectId());
            }

            public override string ToString()
            {
                return GetDomainName() + "\\" + GetAccountName();
            }

            private static readonly object _lock = new object();
            private static readonly System.Collections.Generic.Dictionary<string, ObjectReference> _storage = new System.Collections.Generic.Dictionary<string, ObjectReference>(StringComparer.InvariantCultureIgnoreCase);
            public static void Cache(ADObject adObject)
            {
                Cache(adObject.DistinguishedName, new ObjectReference(adObject));
            }
            /// <summary>
            /// An entry is only replaced when the stored one has no valid id, so a resolved id is
            /// never overwritten by one from a later failed lookup.
            /// </summary>
            public static void Cache(string dnPath, ObjectReference mao)
            {
                lock (_lock)
                {
                    if (!_storage.ContainsKey(dnPath) || _storage[dnPath].GetObjectId() <= 0)
                        _storage[dnPath] = mao;
                }
            }
            /// <summary>
            /// Entries older than 20 hours, measured by database time, are dropped when next read.
            /// </summary>
            private static readonly TimeSpan _expiration = new TimeSpan(20, 0, 0);
            public static ObjectReference GetCached(string dnPath)
            {
                lock (_lock)
                {
                    if (!_storage.ContainsKey(dnPath)) return null;
                    var value = _storage[dnPath];
                    if (value == null || value._addedAt.Add(_expiration) <= _dateTimeService.GetDatabaseDateTime())
                    {
                        _storage.Remove(dnPath);
                        return null;
                    }
                    return value;
                }
            }
        }
    }
}
