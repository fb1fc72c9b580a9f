/*
 * Declares COM interop types for the Windows certificate enrollment library: one private key
 * interface and the enums it and related calls use. The interface is imported by GUID and called
 * through its vtable, so each member maps to a slot by position, and the _VtblGap members hold
 * places for slots not declared here. The enum values mirror the native constants, so their
 * numbers, not their names, are what cross into the COM calls.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace CERTENROLLLib
{
    /// <summary>
    /// Only part of the native interface is declared here. Reordering, adding or removing members
    /// shifts every later slot, and calls then land on the wrong native method.
    /// </summary>
    [Guid("728AB30C-217D-11DA-B2A4-000E7BBB2B09")]
    [TypeIdentifier]
    [ComImport]
    public interface IX509PrivateKey
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void _VtblGap1_1();

        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Create();

        /// <summary>
        /// Skips 16 slots between Create and the ProviderName accessors; the count must match the
        /// native layout exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void _VtblGap2_16();

        /// <summary>
        /// Marshalled as a BSTR in both directions.
        /// </summary>
        [DispId(1610743826)]
        string ProviderName
        {
            [DispId(1610743826)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610743826)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap3_6();

        [DispId(1610743834)]
        X509KeySpec KeySpec
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743834)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743834)]
            set;
        }

        [DispId(1610743836)]
        int Length
        {
            [DispId(1610743836)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743836)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1610743838)]
        X509PrivateKeyExportFlags ExportPolicy
        {
            [DispId(1610743838)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743838)]
            set;
        }

        [DispId(1610743840)]
        X509PrivateKeyUsageFlags KeyUsage
        {
            [DispId(1610743840)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743840)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void _VtblGap4_2();

        [DispId(1610743844)]
        bool MachineContext
        {
            [DispId(1610743844)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743844)]
            set;
        }
    }

    /// <summary>
    /// Bit flags that can be combined, with AllowNone as 0. The values 1, 2 and 4 each occupy one
    /// bit, so allowing both an untrusted certificate and an untrusted root gives 2 | 4 = 6.
    /// </summary>
    [TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.InstallResponseRestrictionFlags")]
    public enum InstallResponseRestrictionFlags
    {
        AllowNone,
        AllowNoOutstandingRequest,
        AllowUntrustedCertificate,
        AllowUntrustedRoot = 4
    }

    /// <summary>
    /// The low 16 bits (mask 65535) hold a group id from 0 to 9. LAST, FIRST_ALG and LAST_ALG are
    /// aliases of 9, 1 and 4. The key length mask 268369920 is 0x0FFF0000 and is read with the
    /// shift of 16. For example, a 2048-bit length stored as 0x08000000 yields (0x08000000 &amp;
    /// mask) &gt;&gt; 16 = 2048. The top two bits are separate flags.
    /// </summary>
    [TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.ObjectIdGroupId")]
    public enum ObjectIdGroupId
    {
        XCN_CRYPT_ANY_GROUP_ID,
        XCN_CRYPT_HASH_ALG_OID_GROUP_ID,
        XCN_CRYPT_ENCRYPT_ALG_OID_GROUP_ID,
        XCN_CRYPT_PUBKEY_ALG_OID_GROUP_ID,
        XCN_CRYPT_SIGN_ALG_OID_GROUP_ID,
        XCN_CRYPT_RDN_ATTR_OID_GROUP_ID,
        XCN_CRYPT_EXT_OR_ATTR_OID_GROUP_ID,
        XCN_CRYPT_ENHKEY_USAGE_OID_GROUP_ID,
        XCN_CRYPT_POLICY_OID_GROUP_ID,
        XCN_CRYPT_TEMPLATE_OID_GROUP_ID,
        XCN_CRYPT_LAST_OID_GROUP_ID = 9,
        XCN_CRYPT_FIRST_ALG_OID_GROUP_ID = 1,
        XCN_CRYPT_LAST_ALG_OID_GROUP_ID = 4,
        XCN_CRYPT_GROUP_ID_MASK = 65535,
        XCN_CRYPT_OID_PREFER_CNG_ALGID_FLAG = 1073741824,
        XCN_CRYPT_OID_DISABLE_SEARCH_DS_FLAG = int.MinValue,
        XCN_CRYPT_OID_INFO_OID_GROUP_BIT_LEN_MASK = 268369920,
        XCN_CRYPT_OID_INFO_OID_GROUP_BIT_LEN_SHIFT = 16,
        XCN_CRYPT_KEY_LENGTH_MASK = 268369920
    }

    /// <summary>
    /// The sign flag uses the top bit (int.MinValue) and the encrypt flag uses the next bit; ANY is
    /// 0, meaning neither.
    /// </summary>
    [TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.ObjectIdPublicKeyFlags")]
    public enum ObjectIdPublicKeyFlags
    {
        XCN_CRYPT_OID_INFO_PUBKEY_ANY,
        XCN_CRYPT_OID_INFO_PUBKEY_SIGN_KEY_FLAG = int.MinValue,
        XCN_CRYPT_OID_INFO_PUBKEY_ENCRYPT_KEY_FLAG = 1073741824
    }

    [TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509CertificateEnrollmentContext")]
    public enum X509CertificateEnrollmentContext
    {
        ContextNone,
        ContextUser,
        ContextMachine,
        ContextAdministratorForceMachine
    }

    [TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509KeySpec")]
    public enum X509KeySpec
    {
        XCN_AT_NONE,
        XCN_AT_KEYEXCHANGE,
        XCN_AT_SIGNATURE
    }

    /// <summary>
    /// Single-bit usage flags 1, 2 and 4. ALL_USAGES is 0x00FFFFFF, which sets every one of the low
    /// 24 bits and so covers each named flag.
    /// </summary>
    [TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509PrivateKeyUsageFlags")]
    public enum X509PrivateKeyUsageFlags
    {
        XCN_NCRYPT_ALLOW_USAGES_NONE,
        XCN_NCRYPT_ALLOW_DECRYPT_FLAG,
        XCN_NCRYPT_ALLOW_SIGNING_FLAG,
        XCN_NCRYPT_ALLOW_KEY_AGREEMENT_FLAG = 4,
        XCN_NCRYPT_ALLOW_ALL_USAGES = 16777215
    }
}
