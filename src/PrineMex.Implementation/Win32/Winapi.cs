/*
 * Declares Win32 networking imports and wraps two of them so that callers get plain results
 * instead of status codes. GetCurrentNetBiosDomainAPI calls GetWorkstationInfo. That call runs the
 * private NetWkstaGetInfo wrapper through Utils.DoWithTimeout with a 30000 limit. The wrapper
 * reads a level 100 record, copies it into a managed WorkstationInfo and frees the native buffer.
 * IsInDomain queries the join status directly. Failures become null, false or an empty string
 * rather than exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace PrineMex.Win32
{
	public static class Winapi
	{
		public const uint ERROR_SUCCESS = 0;

		public const uint ERROR_MORE_DATA = 234;
        public static int ERROR_ACCESS_DENIED = 5;
        public const Int32 ErrorSuccess = 0;

		/// <summary>
		/// The caller must free the buffer returned in bufptr with NetApiBufferFree.
		/// </summary>
		[DllImport("Netapi32.dll", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern int NetServerEnum(
			[MarshalAs(UnmanagedType.LPWStr)] string servername,
			int level,
			out IntPtr bufptr,
			int prefmaxlen,
			ref int entriesread,
			ref int totalentries,
			SV_101_TYPES servertype,
			[MarshalAs(UnmanagedType.LPWStr)] string domain,
			IntPtr resumehandle
			);

        /// <summary>
        /// The addresses are IPv4 values in network byte order. On input phyAddrLen gives the size
        /// of pMacAddr, and on return it gives the number of MAC bytes written.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(uint destIp, uint srcIp, byte[] pMacAddr, ref uint phyAddrLen);



		/// <summary>
		/// A private import. The managed method of the same name below differs only by parameters,
		/// so overload resolution picks the wrapper for a string-only call.
		/// </summary>
		[DllImport("netapi32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		static extern int NetWkstaGetInfo(
		[MarshalAs(UnmanagedType.LPWStr)] // [In] Name of the server to use
		string servername,
		int level,
		ref IntPtr bufptr);    // [Out] Struct of WKSTA_INFO_100

		[DllImport("netapi32.dll", ExactSpelling = true)]
		public static extern int NetApiBufferFree(  // Returns NERR_Success if successful
			[In] IntPtr buffer);  // A Pointer to the previously allocated buffer


		private static WorkstationInfo NetWkstaGetInfo(string a)
		{
			IntPtr i = IntPtr.Zero;

			try
			{
				// Level 100 selects the WKSTA_INFO_100 layout. Any nonzero status skips the copy
				// and ends with null.
				if (NetWkstaGetInfo(a, 100, ref i) == 0)
				{
					// For Info level 100 this is a WKSTA_INFO_100 structure
					WKSTA_INFO_100 struc =
					(WKSTA_INFO_100)
					Marshal.PtrToStructure(i,
						 typeof(WKSTA_INFO_100));
					// PtrToStructure has already turned the LPWStr fields into managed strings, so
					// these values survive after the finally block frees the native buffer.
					WorkstationInfo b = new WorkstationInfo();
					b.ID = struc.id;
					b.Name = struc.computername;
					b.Domain = struc.langroup;
					b.VersionMaj = struc.ver_major;
					b.VersionMin = struc.ver_minor;
					return b;
				}
			}
			finally
			{
				// This runs on success, on failure and on exceptions, so the buffer is released
				// whenever the API allocated one.
				if (i != IntPtr.Zero)
					NetApiBufferFree(i);
			}

			return null;
		}

		public static WorkstationInfo GetWorkstationInfo(string servername)
		{
			try
			{
				return
					global::PrineMex.Utilities.Utils.DoWithTimeout<WorkstationInfo>(
						() => NetWkstaGetInfo(servername), 30000);

			}
			catch
			{
				// Any exception, including one from the timeout helper, becomes null, the same
				// result as a failed API call.
				return null;
			}
		}
		/// <summary>
		/// The values 0 to 3 must keep this order, because the native status is marshaled straight
		/// into this enum.
		/// </summary>
		public enum NetJoinStatus
		{
			NetSetupUnknownStatus = 0,
			NetSetupUnjoined,
			NetSetupWorkgroupName,
			NetSetupDomainName
		}

		[DllImport("advapi32.dll", ExactSpelling = false, CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int RegOpenKeyEx(
		   IntPtr hKey,
		   string lpSubKey,
		   uint ulOptions,
		   int samDesired,
		   out int phkResult);

		public static bool IsInDomain()
		{
			NetJoinStatus s = NetJoinStatus.NetSetupUnknownStatus;
			IntPtr d = IntPtr.Zero;
			// Get the join status of the computer what this
			// application is running on.
			int lResult;
			try
			{
				// A null server name asks about the local computer. The call throws
				// DllNotFoundException when netapi32 cannot be loaded.
				lResult = NetGetJoinInformation(null, out d, out s);
			}
			catch (DllNotFoundException)
			{
				// No netapi32 (not Windows): the computer is in no Windows domain.
				return false;
			}
			// The returned name is never read, but its buffer still has to be freed.
			if (d != IntPtr.Zero)
				NetApiBufferFree(d);

			if (lResult == Winapi.ErrorSuccess)
			{
				// Only a domain join counts. Workgroup, unjoined and unknown states all give
				// false.
				if (s == Winapi.NetJoinStatus.NetSetupDomainName)
				{
					return true;
				}
				return false;
			}
			return false;
		}


		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern int NetGetJoinInformation(
		string server,
		out IntPtr domain,
		out NetJoinStatus status);

		/// <summary>Returns the current domain that this computer is participating in.</summary>
		public static string GetCurrentNetBiosDomainAPI()
		{
			try
			{
				// A null server name asks about the local workstation. Its langroup field holds
				// the domain or workgroup name.
				WorkstationInfo a = GetWorkstationInfo(null);
				if (a != null)
				{
					return a.Domain;
				}
					
			}
			catch { }
            // Reached when the lookup fails or times out.
            return "";
		}
		/// <summary>
		/// The field order must match the native layout. A struct without StructLayout already
		/// marshals sequentially.
		/// </summary>
		public struct WKSTA_INFO_100
		{
			[MarshalAs(UnmanagedType.U4)]
			public uint id;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string computername;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string langroup;
			[MarshalAs(UnmanagedType.U4)]
			public uint ver_major;
			[MarshalAs(UnmanagedType.U4)]
			public uint ver_minor;
		}
		public class WorkstationInfo
		{
			public uint ID { get; set; }
			public string Name { get; set; }
			public string Domain { get; set; }
			public uint VersionMaj { get; set; }
			public uint VersionMin { get; set; }
		}

		
		/// SV_101_TYPES enumeration.
		public enum SV_101_TYPES : uint
		{
			/// <summary>
			/// These are bit flags, and callers may OR them together into one NetServerEnum filter.
			/// </summary>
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
			SV_TYPE_SERVER_UNIX = SV_TYPE_XENIX_SERVER,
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
			SV_TYPE_TERMINALSERVER = 0x02000000,
			SV_TYPE_CLUSTER_VS_NT = 0x04000000,
			SV_TYPE_DCE = 0x10000000,
			SV_TYPE_ALTERNATE_XPORT = 0x20000000,
			SV_TYPE_LOCAL_LIST_ONLY = 0x40000000,
			SV_TYPE_DOMAIN_ENUM = 0x80000000,
			/// <summary>
			/// All bits set, so this value matches every server type.
			/// </summary>
			SV_TYPE_ALL = 0xFFFFFFFF
		}

		/// PLATFORM_ID enumeration.
		public enum PLATFORM_ID
		{
			/// <summary>
			/// These are the values seen in SERVER_INFO_101.Platform_ID, for example 500 for NT.
			/// </summary>
			PLATFORM_ID_DOS = 300,
			PLATFORM_ID_OS2 = 400,
			PLATFORM_ID_NT = 500,
			PLATFORM_ID_OSF = 600,
			PLATFORM_ID_VMS = 700
		}

		/// SERVER_INFO_101 structure.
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
			/// <summary>
			/// The type bits arrive here as an int, so SV_TYPE_DOMAIN_ENUM (0x80000000) makes the
			/// value negative. Cast it to SV_101_TYPES before testing flags.
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			public int Type;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string Comment;
		}
	}
}
