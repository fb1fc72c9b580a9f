/*
 * Holds one stored credential: a username, several secrets kept as SecureString, its type, scope
 * and display name, plus settable connection details. It is built either from a database row,
 * whose encrypted columns are decoded and wrapped in SecureString, or directly from values.
 * CompareTo orders credentials field by field and also defines Equals, while GetHashCode mixes a
 * subset of those fields. Disposing the credential disposes several of the secure strings it
 * holds, so callers that own an instance should dispose it.
 */
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Strings;
using System;
using System.Data;
using System.Security;

namespace PrineMex.BL.Credentials
{
    public class Credential : ICredential, IComparable<ICredential>, ICachedData<int>, IDisposable
    {
        private readonly string _username;

        private readonly SecureString _password;

        private readonly SecureString _password2;

        private readonly CredentialType _type;

        private readonly bool _isGlobal;

        private readonly string _displayName;

        private readonly byte _flags;

        private readonly SecureString _sshKey;

        private readonly SecureString _jsonKey;

        private readonly int _id;

        public Guid? AzureApplicationId { get; set; }
        public Guid? IntuneApplicationId { get; set; }

        public string ApiURL { get; set; }
        public SecureString ApiKey { get; set; }

        public string Context { get; set; }
        public string CloudId { get; set; }

        public bool Active { get; set; }
        public string ServerName { get; set; }
        public int Priority { get; set; }
        public DateTime? LastChanged { get; set; }
        public bool ServiceAccount { get; set; }
        public string NetAddress { get; set; }

        public string Username => _username;

        public SecureString Password => _password;

        public SecureString Password2 => _password2;

        public CredentialType Type => _type;

        public bool IsGlobal => _isGlobal;

        public string DisplayName => _displayName;

        public byte Flags => _flags;

        public SecureString SSHKey => _sshKey;

        public SecureString JsonKey => _jsonKey;

        public int ID => _id;

        /// <summary>
        /// Reads each column by name; the Password, Password2, SSHKey, JsonKey and ApiKey columns
        /// are decoded with the row's EncFormat value before being wrapped, and a DBNull Flags
        /// column becomes 0. The decoded secrets pass through plain strings on the way into
        /// SecureString.
        /// </summary>
        public Credential(DataRow row, IPasswordEncoder credentialEncryption, bool renameWorkgroupCredential)
            : this(Utils.FixDbNullInt(row["ID"]), (CredentialType)row["Type"], row["Username"].ToString(), MyStrings.StringToSecureString(credentialEncryption.DecodePassword(row["Password"].ToString(), Utils.FixDbNullNullableInt(row["EncFormat"]))), MyStrings.StringToSecureString(credentialEncryption.DecodePassword(row["Password2"].ToString(), Utils.FixDbNullNullableInt(row["EncFormat"]))), row["DisplayName"].ToString(), MyStrings.StringToSecureString(credentialEncryption.DecodePassword(row["SSHKey"].ToString(), Utils.FixDbNullNullableInt(row["EncFormat"]))), renameWorkgroupCredential, Utils.FixDbNull<Guid?>(row["AzureApplicationId"]), Utils.FixDbNull<Guid?>(row["IntuneApplicationId"]), Utils.FixDbNull<string>(row["ApiURL"]), (row["Flags"] is DBNull) ? ((byte)0) : byte.Parse(row["Flags"].ToString()), Utils.FixDbNull<bool>(row["IsGlobal"]), MyStrings.StringToSecureString(credentialEncryption.DecodePassword(row["JsonKey"].ToString(), Utils.FixDbNullNullableInt(row["EncFormat"]))), MyStrings.StringToSecureString(credentialEncryption.DecodePassword(row["ApiKey"].ToString(), Utils.FixDbNullNullableInt(row["EncFormat"]))), row["Context"].ToString(), row["CloudID"].ToString())
        {
            // These columns are not parameters of the value constructor, so they are assigned
            // after the chained call.
            Active = Utils.FixDbNull<bool>(row["Active"]);
            ServerName = Utils.FixDbNull<string>(row["ServerName"]);
            Priority = Utils.FixDbNullInt(row["Priority"]);
            LastChanged = Utils.FixDbNullNullableDateTime(row["LastChanged"]);
            ServiceAccount = Utils.FixDbNull<bool>(row["ServiceAccount"]);
            NetAddress = Utils.FixDbNull<string>(row["NetAddress"]);
        }

        /// <summary>
        /// Stores the values as given, except for the optional rename of workgroup usernames below;
        /// optional secrets default to null and the context and cloud id to empty strings.
        /// </summary>
        public Credential(int id, CredentialType type, string username, SecureString password, SecureString password2, string displayname, SecureString sshKey, bool renameWorkgroupCredential, Guid? azureApplicationId = null, Guid? intuneApplicationId = null,  string apiUrl = null, byte flags = (byte)0, bool isGlobal = false, SecureString jsonKey = null, SecureString apiKey = null, string context = "", string cloudId = "")
        {
            _type = type;
            _username = username;
            _password = password;
            _password2 = password2;
            _isGlobal = isGlobal;
            _displayName = displayname;
            _flags = flags;
            _sshKey = sshKey;
            AzureApplicationId = azureApplicationId;
            IntuneApplicationId = intuneApplicationId;
            ApiURL = apiUrl;
            _id = id;
            _jsonKey = jsonKey;
            ApiKey = apiKey;
            Context = context;
            CloudId = cloudId;

            // The rename applies only to workgroup credentials when the caller asks for it and the
            // username starts with "workgroup" in any letter case.
            if (type.Equals(CredentialType.Workgroup) && (renameWorkgroupCredential && !string.IsNullOrEmpty(username)) && username.ToLowerInvariant().StartsWith("workgroup"))
            {
                // Keeps everything after the first ten characters behind a "user" prefix, e.g.
                // "WORKGROUP\alice" becomes "useralice".
                _username = "user" + Username.Substring(10);

            }
        }

        /// <summary>
        /// Orders by Type, IsGlobal, DisplayName, Username, the secrets, the two application ids,
        /// JsonKey, ApiKey and Context; the first field found to differ decides. Equal credentials
        /// return 0, and this also drives Equals.
        /// </summary>
        public int CompareTo(ICredential other)
        {
            if (Type != other.Type)
            {
                return Type.CompareTo(other.Type);
            }

            if (IsGlobal != other.IsGlobal)
            {
                // bool.CompareTo puts false before true, so non-global credentials sort ahead of
                // global ones.
                return IsGlobal.CompareTo(other.IsGlobal);
            }

            if (DisplayName != other.DisplayName)
            {
                // When this side is null, the result is the negated comparison of the other side
                // against null, so null display names sort first.
                return DisplayName?.CompareTo(other.DisplayName) ?? -other.DisplayName.CompareTo(DisplayName);
            }

            if (Username != other.Username)
            {
                return Username?.CompareTo(other.Username) ?? (-other.Username.CompareTo(Username));
            }

            if (Password != other.Password)
            {
                // SecureString fields are tested by reference, and when the references differ the
                // result comes from comparing both values as plain text.
                return (Password != null) ? (MyStrings.SecureStringToString(Password).CompareTo(MyStrings.SecureStringToString(other.Password))) : (-MyStrings.SecureStringToString(other.Password).CompareTo(MyStrings.SecureStringToString(Password)));
            }

            if (Password2 != other.Password2)
            {
                return (Password2 != null) ? (MyStrings.SecureStringToString(Password2).CompareTo(MyStrings.SecureStringToString(other.Password2))) : (-MyStrings.SecureStringToString(other.Password2).CompareTo(MyStrings.SecureStringToString(Password2)));
            }

            if (SSHKey != other.SSHKey)
            {
                return (SSHKey != null) ? (MyStrings.SecureStringToString(SSHKey).CompareTo(MyStrings.SecureStringToString(other.SSHKey))) : (-MyStrings.SecureStringToString(other.SSHKey).CompareTo(MyStrings.SecureStringToString(SSHKey)));
            }

            if (AzureApplicationId != other.AzureApplicationId)
            {
                // Guid.CompareTo with a boxed empty Guid? returns a positive value, so in both
                // branches a missing id sorts before a present one.
                return AzureApplicationId.HasValue ? AzureApplicationId.Value.CompareTo(other.AzureApplicationId) : (-other.AzureApplicationId.Value.CompareTo(AzureApplicationId));
            }

            if (IntuneApplicationId != other.IntuneApplicationId)
            {
                return IntuneApplicationId.HasValue ? IntuneApplicationId.Value.CompareTo(other.IntuneApplicationId) : (-other.IntuneApplicationId.Value.CompareTo(IntuneApplicationId));
            }
            
            if (JsonKey != other.JsonKey)
            {
                return (JsonKey != null) ? (MyStrings.SecureStringToString(JsonKey).CompareTo(MyStrings.SecureStringToString(other.JsonKey))) : (-MyStrings.SecureStringToString(other.JsonKey).CompareTo(MyStrings.SecureStringToString(JsonKey)));
            }

            if (ApiKey != other.ApiKey)
            {
                return (ApiKey != null) ? (MyStrings.SecureStringToString(ApiKey).CompareTo(MyStrings.SecureStringToString(other.ApiKey))) : (-MyStrings.SecureStringToString(other.ApiKey).CompareTo(MyStrings.SecureStringToString(ApiKey)));
            }

            if (Context != other.Context)
            {
                return Context?.CompareTo(other.Context) ?? -other.Context.CompareTo(Context);
            }

            return 0;
        }

        public override bool Equals(object other)
        {
            // Only another Credential can be equal; any other ICredential or null gives false.
            if (!(other is Credential credential))
            {
                return false;
            }

            return CompareTo(credential) == 0;
        }

        /// <summary>
        /// Folds seven values with the multiply-by-31 scheme from a 527 seed, so field order
        /// matters: swapping the Password and Password2 values changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Covers only a subset of the compared fields; secrets are hashed by their plain text
            // and null fields hash as 0.
            return ((((((527 + SecretHash(Password)) * 31 + SecretHash(Password2)) * 31 + SecretHash(SSHKey)) * 31 + (Username?.GetHashCode() ?? 0)) * 31 + (DisplayName?.GetHashCode() ?? 0)) * 31 + Type.GetHashCode()) * 31 + IsGlobal.GetHashCode();
        }

        /// <summary>
        /// Hashes the decoded text so that two SecureString instances holding the same secret give
        /// the same value.
        /// </summary>
        private static int SecretHash(SecureString secret)
        {
            return secret == null ? 0 : (MyStrings.SecureStringToString(secret)?.GetHashCode() ?? 0);
        }

        /// <summary>
        /// Builds a label without secrets, e.g. a global credential with username "admin" gives
        /// "Global (admin)", and one with display name "Office" gives "Office (admin)".
        /// </summary>
        public override string ToString()
        {
            string description;
            if (IsGlobal)
            {
                description = "Global";
            }
            else if (!string.IsNullOrEmpty(DisplayName))
            {
                description = DisplayName;
            }
            else
            {
                description = string.Empty;
            }

            if (!string.IsNullOrEmpty(Username))
            {
                description = description + " (" + Username + ")";
            }

            // With neither a name nor a username the label falls back to the type in angle
            // brackets, e.g. "<Workgroup>".
            if (string.IsNullOrWhiteSpace(description))
            {
                description = "<" + Type.ToString() + ">";
            }

            // Trim removes the leading space left when only a username is present, turning "
            // (admin)" into "(admin)".
            return description.Trim();
        }

        /// <summary>
        /// Disposes the password, second password, JSON key and API key secure strings; nothing is
        /// done when called from a finalizer path (disposing false).
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Password?.Dispose();
                Password2?.Dispose();
                JsonKey?.Dispose();
                ApiKey?.Dispose();
            }
        }

        /// <summary>
        /// Standard dispose pattern: releases the secure strings and tells the GC no finalizer run
        /// is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
