/*
 * Switches the current thread to a Windows identity logged on from scan credentials, so that later
 * remote work runs as that account. Impersonate first reverts any existing impersonation and
 * splits the user name into user and domain. It then logs on, builds a WindowsIdentity from the
 * token and returns its impersonation context. The caller must end the impersonation by disposing
 * that context or calling Undo on it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using log4net;
using Ralvorix.Scanning;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BaseClasses
{
    /// <summary>
    ///     Impersonates a user by logging on with the given credentials.
    /// </summary>
    public class Token
	{
		public const int LOGON32_LOGON_INTERACTIVE = 2;

		public const int LOGON32_LOGON_NETWORK = 3;

		public const int LOGON32_PROVIDER_DEFAULT = 0;

		[DllImport("advapi32.dll")]
		public static extern int LogonUser(string lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool RevertToSelf();

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// Returns null when RevertToSelf fails or any exception is thrown. If LogonUser leaves the
		/// token at zero, the process's current identity is impersonated instead, so a failed logon
		/// does not show up as an error here.
		/// </summary>
		public static WindowsImpersonationContext Impersonate(IAsset myAsset, string userName, SecureString password)
		{
			IntPtr token = IntPtr.Zero;
			IntPtr duplicateToken = IntPtr.Zero;
			string user = string.Empty;
			try
			{
				if (RevertToSelf())
				{
					string domain;
					if (userName == null)
					{
						user = null;
						password = null;
						domain = null;
					}
					else if (userName.Contains('\\'))
					{
						// Only the text before the first backslash and the text between the first
						// and second backslash are used. A "." or blank domain, as in ".\admin",
						// means the asset itself, so AssetName becomes the domain.
						domain = userName.Split('\\')[0];
						user = userName.Split('\\')[1];
						if (domain == "." || string.IsNullOrWhiteSpace(domain))
						{
							domain = myAsset.AssetName;
						}
					}
					else if (userName.Contains('@'))
					{
						user = userName;
						domain = null;
					}
					else
					{
						user = userName;
						// A bare name is treated as an account on the asset itself.
						domain = myAsset.AssetName;
					}
					// The return value is not checked; success is judged only by whether token was
					// set to a non-zero handle.
					LogonUser(user, domain, password.SecureStringToString(), 9, 3, ref token);
					WindowsIdentity windowsIdentity = null;
					if (token != IntPtr.Zero)
					{
						windowsIdentity = new WindowsIdentity(token);
						CloseHandle(token);
					}
					else
					{
						windowsIdentity = WindowsIdentity.GetCurrent();
					}
					if (windowsIdentity != null)
					{
						return windowsIdentity.Impersonate();
					}
					return null;
				}
				// Reached only when RevertToSelf fails; on the success path the logon token is closed
				// once the identity, which holds its own copy, is made.
				if (token != IntPtr.Zero)
				{
					CloseHandle(token);
				}
				if (duplicateToken != IntPtr.Zero)
				{
					CloseHandle(duplicateToken);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}
	}
}
