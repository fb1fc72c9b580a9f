using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using log4net;
using Ralvorix.Scanning;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BaseClasses
{
    /// <summary>
    ///     Connects to and disconnects from network shares over smb.
    ///     Fails are logged.
    /// </summary>
    public class FolderConnecter : IFolderConnecter
	{
		public enum ResourceScope
		{
			Connected = 1,
			GlobalNetwork,
			Remembered,
			Recent,
			Context
		}

		public enum ResourceType
		{
			Any,
			Disk,
			Print,
			Reserved = 8
		}

		public enum ResourceDisplaytype
		{
			Generic,
			Domain,
			Server,
			Share,
			File,
			Group,
			Network,
			Root,
			Shareadmin,
			Directory,
			Tree,
			Ndscontainer
		}

		/// <summary>
		/// Sequential layout keeps the field order matching the native NETRESOURCE structure that
		/// mpr.dll reads; reordering these fields breaks the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class NetResource
		{
			public ResourceScope Scope;

			public ResourceType ResourceType;

			public ResourceDisplaytype DisplayType;

			public int Usage;

			public string LocalName;

			public string RemoteName;

			public string Comment;

			public string Provider;
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="FolderConnecter" /> class.
		/// </summary>
		public FolderConnecter()
		{
		}

        /// <summary>
        /// Returns a Win32 error code rather than throwing; 0 means the connection was made.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2")]
		private static extern int WNetAddConnection2(NetResource netResource, string password, string userName, int flags);

		[DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2")]
		private static extern int WNetCancelConnection2(string name, int flags, bool force);

        /// <summary>
        /// Convenience method for connecting to a network resource like \\192.168.1.44\Printme
        /// </summary>
        /// <param name="remotePath">\\192.168.1.44\Printme</param>
        /// <param name="userName">domain\name</param>
        /// <param name="password">p@$$word</param>
        /// <param name="assetName">Form" of asset (asset.domain.int, implicitUsername)</param>
        /// <returns>
        ///         = NO_ERROR = 0
        ///         == ERROR_ACCESS_DENIED = 5
        ///         == ERROR_ALREADY_ASSIGNED = 85
        ///         == ERROR_BAD_DEV_TYPE = 66
        ///         == ERROR_BAD_DEVICE = 1200
        ///         == ERROR_BAD_NET_NAME = 67
        ///         == ERROR_BAD_NETPATH = 53
        ///         == ERROR_BAD_PROFILE = 1206
        ///         == ERROR_BAD_PROVIDER = 1204
        ///         == ERROR_BUSY = 170
        ///         == ERROR_CANCELLED = 1223
        ///         == ERROR_CANNOT_OPEN_PROFILE = 1205
        ///         == ERROR_DEVICE_ALREADY_REMEMBERED = 1202
        ///         == ERROR_EXTENDED_ERROR = 1208
        ///         == ERROR_INVALID_PASSWORD = 86
        ///         == ERROR_NO_NET_OR_BAD_PATH = 1203
        ///         == ERROR_NO_NETWORK = 1222
        /// </returns>
        public int Connect(string remotePath, string userName, SecureString password, string assetName)
        {
            // Stays -1 when an exception occurs before the native call, so callers can tell that
            // apart from a real Win32 code.
            int result = -1;
            try
            {
                // Trailing backslashes are stripped so \\host\share\ and \\host\share reach the
                // native call as the same path.
                while (remotePath.EndsWith("\\"))
                {
                    remotePath = remotePath.Substring(0, remotePath.Length - 1);
                }
                // With no user name the password is dropped too, so the connection uses the
                // current process credentials.
                if (userName == null)
                {
                    password = null;
                }
                else if (userName.Contains('\\'))
                {
                    var domain = userName.Split('\\')[0];
                    userName = userName.Split('\\')[1];

                    // A domain of "." stands for the local account on the target, so the asset
                    // name is used instead. For example, .\admin on asset pc1 becomes pc1\admin.
                    if (domain == ".") // we want to defer to this computer
                    {
                        domain = assetName;
                    }

                    userName = $@"{domain}\{userName}";
                }
                NetResource nr = new NetResource
                {
                    Scope = ResourceScope.GlobalNetwork,
                    ResourceType = ResourceType.Disk,
                    DisplayType = ResourceDisplaytype.Share,
                    RemoteName = remotePath
                };
                // Here password may be null when userName was null; any exception from the
                // conversion is caught, and -1 is returned.
                result = WNetAddConnection2(nr, password.SecureStringToString(), userName, 0);
            }
            catch (Exception)
            {
                // swallow this into try and error
            }
            return result;
        }

        /// <summary>
        /// Overload of the above
        /// </summary>
        /// <param name="myAsset"></param>
        /// <returns>Int result of the operation. 0 if successful</returns>
        public int Connect(IAsset myAsset)
		{
			// Stays 0 if an exception occurs before the native call, so the logged message then
			// describes code 0.
			int result = 0;
			try
			{
                NetResource nr = new NetResource
                {
                    Scope = ResourceScope.GlobalNetwork,
                    ResourceType = ResourceType.Disk,
                    DisplayType = ResourceDisplaytype.Share,
                    RemoteName = "\\\\" + myAsset.ScanDestination + "\\" + myAsset.SystemDrive + "$"
                };
                result = WNetAddConnection2(nr, myAsset.Password.SecureStringToString(), myAsset.Login, 0);
				if (result == 0)
				{
					return result;
				}
			}
			catch (Exception ex)
			{
				Logging.Info(myAsset, ex, "Failure while connecting to Asset. Result: " + FailErrorMsg(result) + "Credential: " + myAsset.Login + "). ");
			}
			// Reached both on a nonzero result and after an exception; either way the caller
			// always gets -1, never the actual error code.
			Logging.DBG(myAsset, "No valid credentials found for this asset. Result: " + FailErrorMsg(result) + " Credential: " + myAsset.Login);
			return -1;
		}

        /// <summary>
        /// Turns a Win32 error code into the system's readable message text.
        /// </summary>
        public string FailErrorMsg(int errorValue)
        {
            return new Win32Exception(errorValue).Message;
        }


        /// <summary>
        ///     Basic Disposal of connection to a remote path
        /// </summary>
        /// <param name="path">Remote path to dispose</param>
        public void Dispose(string path)
		{
			while (path.EndsWith("\\"))
			{
				path = path.Substring(0, path.Length - 1);
			}
			// Flag 1 updates the stored profile connection, and force true drops the connection
			// even when files are still open.
			WNetCancelConnection2(path, 1, true);
		}
	}
}
