/*
 * Declares Win32 entry points from netapi32, iphlpapi and advapi32, together with the structures,
 * enums and error codes their results use, plus two wrappers. IsInDomain and
 * GetCurrentNetBiosDomainAPI each call a network API that allocates its own buffer, read the
 * result, and then free the buffer with NetApiBufferFree. Any other caller of NetServerEnum,
 * NetWkstaGetInfo or NetGetJoinInformation has to free the buffer the same way. The native
 * functions report failure through their integer return value, which is compared against the error
 * constants declared here.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralvorix.Remote.Core
{
    public static class Winapi
    {
        // Error codes
        public const uint ERROR_SUCCESS = 0;
        /// <summary>
        /// Enumeration calls return ERROR_MORE_DATA when the buffer holds only part of the entries.
        /// </summary>
        public const uint ERROR_MORE_DATA = 234;

        // Error codes
        public const int ErrorSuccess = 0;
        public static int ERROR_ACCESS_DENIED = 5;

        /// <summary>
        /// With level 101 the buffer holds entriesread SERVER_INFO_101 records back to back,
        /// totalentries reports how many exist, and servertype filters the results by SV_101_TYPES
        /// flags.
        /// </summary>
        [DllImport("Netapi32.dll", SetLastError=true, EntryPoint="NetServerEnum", ExactSpelling=true, CharSet= CharSet.Unicode)]
        public static extern int NetServerEnum([MarshalAs(UnmanagedType.LPWStr)] string servername,
                                      int level,
                                      out IntPtr bufptr,
                                      int prefmaxlen,
                                      ref int entriesread,
                                      ref int totalentries,
                                      SV_101_TYPES servertype,
                                      [MarshalAs(UnmanagedType.LPWStr)] string domain,
                                      IntPtr resumehandle);
        /// <summary>
        /// Both IPv4 addresses are passed as 32-bit integers in network byte order; phyAddrLen
        /// gives the size of pMacAddr on entry and the number of bytes written on return.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(UInt32 destIp, UInt32 srcIp, byte[] pMacAddr, ref UInt32 phyAddrLen);

        /// <summary>
        /// Level 100 fills bufptr with a WKSTA_INFO_100, and a null servername means the local
        /// computer.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint="NetWkstaGetInfo", ExactSpelling=true, CharSet= CharSet.Unicode)]
        public static extern int NetWkstaGetInfo(string servername, int level, ref IntPtr bufptr);

        [DllImport("netapi32.dll", EntryPoint="NetApiBufferFree", ExactSpelling=true)]
        public static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// Returns the Win32 error code directly, 0 on success, and hands the opened key back as an
        /// int in phkResult.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError=true, EntryPoint="RegOpenKeyEx", CharSet= CharSet.Auto, ExactSpelling=false)]
        public static extern int RegOpenKeyEx( IntPtr hKey,
                                                string lpSubKey,
                                                uint ulOptions,
                                                int samDesired,
                                                out int phkResult);

        /// <summary>
        /// This is one shared array instance, so a caller that changes an element changes it for
        /// every later user.
        /// </summary>
        public static byte[] NameRequest = new byte[] { 0x80, 0x94, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x20, 0x43, 0x4b, 0x41, 0x41,
		                                        0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41,
		                                        0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x00, 0x00, 0x21, 0x00, 0x01 };

        /// <summary>
        /// domain receives a buffer allocated by the API, which must be released with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetGetJoinInformation(
                string server,
                out IntPtr domain,
                out NetJoinStatus status
            );
        /// <summary>
        /// The values follow the native join-status order starting at 0, so the marshalled integer
        /// maps directly onto them.
        /// </summary>
        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }
        public static bool IsInDomain()
        {
            NetJoinStatus status = NetJoinStatus.NetSetupUnknownStatus;
            IntPtr pDomain = IntPtr.Zero;
            int result = NetGetJoinInformation(
                null,
                out pDomain,
                out status);
            // The buffer is freed before the result is checked, so it is released on success and
            // on failure alike.
            if (pDomain != IntPtr.Zero)
            {
                NetApiBufferFree(pDomain);
            }
            // Only a successful call that reports a domain join returns true; a workgroup, an
            // unjoined or unknown status, and any API error all give false.
            if (result == ErrorSuccess)
            {
                if (status == NetJoinStatus.NetSetupDomainName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the workgroup or domain name of the workstation, read at level 100, or an empty
        /// string when the call fails or throws.
        /// </summary>
        public static string GetCurrentNetBiosDomainAPI()
        {
            string result;
            IntPtr buffer = IntPtr.Zero;
            result = "";
            try
            {
                if (NetWkstaGetInfo(null, 100, ref buffer) == 0)
                {
                    // PtrToStructure copies langroup into a managed string, so the value stays
                    // valid after the buffer is freed in finally.
                    result = ((WKSTA_INFO_100)Marshal.PtrToStructure(
                        buffer, typeof(WKSTA_INFO_100))).langroup;
                }
            }
            catch
            {
                result = "";
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    NetApiBufferFree(buffer);
            }
            buffer = IntPtr.Zero;
            return result;
        }
        /// <summary>
        /// These are the platform codes that the id field of WKSTA_INFO_100 and the Platform_ID
        /// field of SERVER_INFO_101 carry.
        /// </summary>
        public enum PLATFORM_ID : int
        {
            PLATFORM_ID_DOS = 300,
            PLATFORM_ID_OS2 = 400,
            PLATFORM_ID_NT = 500,
            PLATFORM_ID_OSF = 600,
            PLATFORM_ID_VMS = 700
        }
        /// <summary>
        /// Field order must match the native structure, because a C# struct lays out sequentially
        /// by default and the strings are read through pointers.
        /// </summary>
        public struct WKSTA_INFO_100
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint id; // platform_id

            [MarshalAs(UnmanagedType.LPWStr)]
            public string computername;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string langroup;

            [MarshalAs(UnmanagedType.U4)]
            public uint ver_major;

            [MarshalAs(UnmanagedType.U4)]
            public uint ver_minor;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SERVER_INFO_101
        {
            [MarshalAs(UnmanagedType.U4)]
            public int Platform_ID;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Name;
            [MarshalAs(UnmanagedType.U4)]
            public int Version_Major;
            [MarshalAs(UnmanagedType.U4)]
            public int Version_Minor;
            [MarshalAs(UnmanagedType.U4)]
            public int Type;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Comment;
        }

        /// <summary>
        /// Flags can be ORed together to filter NetServerEnum; SV_TYPE_XENIX_SERVER and
        /// SV_TYPE_SERVER_UNIX share one bit, and SV_TYPE_ALL sets every bit.
        /// </summary>
        public enum SV_101_TYPES : uint
        {
            SV_TYPE_WORKSTATION = 0x00000001,
            SV_TYPE_SERVER = 0x00000002,
            SV_TYPE_SQLSERVER = 0x00000004,
            SV_TYPE_DOMAIN_CTRL = 0x00000008,
            SV_TYPE_DOMAIN_BAKCTRL = 0x00000010,
            SV_TYPE_TIME_SOURCE = 0x00000020,
            SV_TYPE_AFP = 0x00000040,
            SV_TYPE_NOVELL = 0x00000080,
            SV_TYPE_DOMAIN_MEMBER = 0x00000100,
            SV_TYPE_PRINTQ_SERVER = 0x00000200,
            SV_TYPE_DIALIN_SERVER = 0x00000400,
            SV_TYPE_XENIX_SERVER = 0x00000800,
            SV_TYPE_SERVER_UNIX = 0x00000800,
            SV_TYPE_NT = 0x00001000,
            SV_TYPE_WFW = 0x00002000,
            SV_TYPE_SERVER_MFPN = 0x00004000,
            SV_TYPE_SERVER_NT = 0x00008000,
            SV_TYPE_POTENTIAL_BROWSER = 0x00010000,
            SV_TYPE_BACKUP_BROWSER = 0x00020000,
            SV_TYPE_MASTER_BROWSER = 0x00040000,
            SV_TYPE_DOMAIN_MASTER = 0x00080000,
            SV_TYPE_SERVER_OSF = 0x00100000,
            SV_TYPE_SERVER_VMS = 0x00200000,
            SV_TYPE_WINDOWS = 0x00400000,
            SV_TYPE_DFS = 0x00800000,
            SV_TYPE_CLUSTER_NT = 0x01000000,
            SV_TYPE_TERMINALSERVER = (uint)0x02000000,
            SV_TYPE_CLUSTER_VS_NT = (uint)0x04000000,
            SV_TYPE_DCE = (uint)0x10000000,
            SV_TYPE_ALTERNATE_XPORT = (uint)0x20000000,
            SV_TYPE_LOCAL_LIST_ONLY = (uint)0x40000000,
            SV_TYPE_DOMAIN_ENUM = (uint)0x80000000,
            SV_TYPE_ALL = 0xFFFFFFFF
        }
    }
}
