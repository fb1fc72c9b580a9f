using System;
using System.Collections.Generic;
using System.Net;
using PrineMex.Utilities.Logging;
using SMBLibrary;
using SMBLibrary.Client;

/// <summary>
/// Reads host and domain names that an SMB1 connection reports.
/// </summary>
internal sealed class SmbInfoReader
{
	public static Dictionary<string, string> ReadSmbSystemInfo(IPAddress ipAddress)
	{
		Dictionary<string, string> result;
		try
		{
			SMB1Client smb1Client = new SMB1Client();
			smb1Client.Connect(ipAddress, SMBTransportType.DirectTCPTransport);
			// Names are read after disconnecting; they stay set from the connect handshake.
			smb1Client.Disconnect();
			// Keys compare case-insensitively; a blank name is left out rather than added empty.
			Dictionary<string, string> systemInfo = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			if (!string.IsNullOrWhiteSpace(smb1Client.Hostname))
			{
				systemInfo.Add("ComputerName", smb1Client.Hostname);
			}
			if (!string.IsNullOrWhiteSpace(smb1Client.Domainname))
			{
				systemInfo.Add("Domain", smb1Client.Domainname);
			}
			result = systemInfo;
		}
		catch (Exception ex)
		{
			Logging.LogSection(LogSection.ScanningSMB, LogLevel.ERROR, ex, null);
			// Null means the read failed, unlike an empty dictionary, which means the host
			// reported no names.
			result = null;
		}
		return result;
	}
}
