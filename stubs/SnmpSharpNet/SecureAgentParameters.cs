// Stands in for SnmpSharpNet.SecureAgentParameters (SnmpSharpNet, not served): the SNMPv3 user, its security level
// and the agent's engine as learned by UdpTarget.Discovery.
using System;
using System.Diagnostics;

namespace SnmpSharpNet
{
    public class SecureAgentParameters
    {
        private readonly Stopwatch _sinceTimeSet = new Stopwatch();
        private byte[] _engineId = new byte[0];
        private int _engineTime;
        private byte[] _authenticationKey;
        private byte[] _privacyKey;

        public string SecurityName { get; private set; } = string.Empty;

        public AuthenticationDigests Authentication { get; private set; }

        public PrivacyProtocols Privacy { get; private set; }

        public OctetString ContextName { get; set; } = new OctetString(string.Empty);

        public byte[] EngineId
        {
            get => _engineId;
            set
            {
                _engineId = value ?? new byte[0];
                _authenticationKey = null;
                _privacyKey = null;
            }
        }

        public int EngineBoots { get; set; }

        /// <summary>The agent's engine time now: the value last learned plus the seconds since.</summary>
        public int EngineTime
        {
            get => _engineTime + (int)_sinceTimeSet.Elapsed.TotalSeconds;
            set
            {
                _engineTime = value;
                _sinceTimeSet.Restart();
            }
        }

        internal string AuthenticationSecret { get; private set; }

        internal string PrivacySecret { get; private set; }

        /// <summary>Whether discovery has given the agent's engine ID.</summary>
        public bool Valid => _engineId.Length > 0;

        public void noAuthNoPriv(string securityName)
        {
            authPriv(securityName, AuthenticationDigests.None, null, PrivacyProtocols.None, null);
        }

        public void authNoPriv(string securityName, AuthenticationDigests authenticationDigest, string authenticationSecret)
        {
            authPriv(securityName, authenticationDigest, authenticationSecret, PrivacyProtocols.None, null);
        }

        public void authPriv(string securityName, AuthenticationDigests authenticationDigest, string authenticationSecret, PrivacyProtocols privacyProtocol, string privacySecret)
        {
            SecurityName = securityName ?? string.Empty;
            Authentication = authenticationDigest;
            AuthenticationSecret = authenticationSecret ?? string.Empty;
            Privacy = authenticationDigest == AuthenticationDigests.None ? PrivacyProtocols.None : privacyProtocol;
            PrivacySecret = privacySecret ?? string.Empty;
            _authenticationKey = null;
            _privacyKey = null;
        }

        /// <summary>The authentication key localized to the agent's engine (RFC 3414 A.2).</summary>
        internal byte[] AuthenticationKey => _authenticationKey ?? (_authenticationKey = Usm.LocalizedKey(Authentication, AuthenticationSecret, _engineId));

        /// <summary>The privacy key localized to the agent's engine, made long enough for the cipher.</summary>
        internal byte[] PrivacyKey => _privacyKey ?? (_privacyKey = Usm.PrivacyKey(Authentication, Privacy, PrivacySecret, _engineId));

        internal byte Flags => (byte)(4 | (Authentication != AuthenticationDigests.None ? 1 : 0) | (Privacy != PrivacyProtocols.None ? 2 : 0));
    }
}
