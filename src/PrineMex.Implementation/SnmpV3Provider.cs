using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PrineMex.Domain;
using SnmpSharpNet;

/// <summary>
/// Wraps one SNMPv3 agent reached by IP address with a user-based security credential. The credential's Flags pack
/// the authentication type in the low bits (1 MD5, 2 SHA1; above 16 odd is MD5 and even is SHA1) and the privacy type
/// in the multiples of 16 (16 DES, 32 AES 128, 48 AES 192, 64 AES 256, 80 Triple DES), as the console stores them.
/// </summary>
internal class SnmpV3Provider : SnmpProvider
{
    private readonly IPAddress _ipAddress;
    private readonly string _context;
    private readonly SecureAgentParameters _parameters = new SecureAgentParameters();
    private bool? _discovered;

    public SnmpV3Provider(string ipAddress, string username, string authPassword, string privPassword, byte flags, string context, int timeout)
    {
        Timeout = timeout;
        _context = context ?? string.Empty;
        if (!IPAddress.TryParse(ipAddress ?? string.Empty, out _ipAddress))
        {
            try
            {
                _ipAddress = Dns.GetHostAddresses(ipAddress).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            }
            catch (Exception)
            {
                _ipAddress = null;
            }
        }

        var authentication = flags > 16 ? (flags % 2 == 0 ? AuthenticationDigests.SHA1 : AuthenticationDigests.MD5)
            : flags == 1 ? AuthenticationDigests.MD5 : flags == 2 ? AuthenticationDigests.SHA1 : AuthenticationDigests.None;
        var privacyProtocol = flags / 16 <= (int)PrivacyProtocols.TripleDES ? (PrivacyProtocols)(flags / 16) : PrivacyProtocols.None;

        if (authentication == AuthenticationDigests.None)
            _parameters.noAuthNoPriv(username);
        else if (privacyProtocol == PrivacyProtocols.None)
            _parameters.authNoPriv(username, authentication, authPassword);
        else
            _parameters.authPriv(username, authentication, authPassword, privacyProtocol, privPassword);
    }

    public override SnmpVersion Version => SnmpVersion.Ver3;

    /// <summary>Whether the agent answered the engine discovery.</summary>
    public override bool Valid => Discover();

    public override Dictionary<Oid, AsnType> Get(Pdu snmpGetPdu, string context = "")
    {
        if (!Discover())
            return null;

        _parameters.ContextName = new OctetString(string.IsNullOrWhiteSpace(context) ? _context : context);
        using (var target = new UdpTarget(_ipAddress, 161, Timeout, 1))
        {
            var reply = target.Request(snmpGetPdu, _parameters);

            // A report (unknown user, wrong key, ...) or an error status is a failed request.
            if (reply == null || reply.ScopedPdu.Type != PduType.Response || reply.ScopedPdu.ErrorStatus != 0)
                return null;

            var results = new Dictionary<Oid, AsnType>();
            foreach (var vb in reply.ScopedPdu.VbList)
                results[vb.Oid] = vb.Value is NoSuchInstance || vb.Value is NoSuchObject ? new Null() : vb.Value;
            return results;
        }
    }

    private bool Discover()
    {
        if (_discovered == null)
        {
            if (_ipAddress == null)
                _discovered = false;
            else
                using (var target = new UdpTarget(_ipAddress, 161, Timeout, 1))
                    _discovered = target.Discovery(_parameters);
        }
        return _discovered.Value;
    }
}
