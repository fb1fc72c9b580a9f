/*
 * Reads SNMP v1 and v2c values with a community string through SimpleSnmp. Get sends the whole PDU
 * first; on v1, when that fails, it retries one OID at a time and returns each OID with its value,
 * or null for OIDs that failed.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using SnmpSharpNet;

internal class SnmpCommunityProvider : SnmpProvider
{
    private readonly SnmpVersion _version;
    private readonly string _snmpCommunityString;
    private readonly string _ipAddress;

    /// <summary>
    /// The timeout defaults to 4000 and is copied onto each SimpleSnmp created.
    /// </summary>
    public SnmpCommunityProvider(SnmpVersion version, string ipAddress, string communityString, int timeout = 4000)
    {
        _version = version;
        Timeout = timeout;
        _ipAddress = ipAddress;
        _snmpCommunityString = communityString;
    }

    public override SnmpVersion Version => _version;

    public override Dictionary<Oid, AsnType> Get(Pdu snmpGetPdu, string context = "")
    {
        // A context is appended to the community: "public" with context "vlan10" gives
        // "public@vlan10".
        var community = string.IsNullOrWhiteSpace(context) ? _snmpCommunityString : _snmpCommunityString + "@" + context;
        var snmp = new SimpleSnmp(_ipAddress, community) { Timeout = this.Timeout };

        Dictionary<Oid, AsnType> readResults = snmp.Get(this.Version, snmpGetPdu);

        // On SNMP v1 a batch that contains a bad OID fails as a whole,
        // so the request is retried one OID at a time.
        if (readResults != null || _version != SnmpVersion.Ver1)
            return readResults;

        // Query one by one
        var hasOneSuccessfulOid = false;
        // Fresh dictionary for the per-OID retry; the failed batch result is discarded.
        readResults = new Dictionary<Oid, AsnType>();

        // Clone so we have a matching set.
        var loopSnmpGetPdu = (Pdu)snmpGetPdu.Clone();

        // Iterates the original PDU while the clone carries one variable binding per request.
        foreach (var vb in snmpGetPdu)
        {
            loopSnmpGetPdu.VbList.Clear();
            loopSnmpGetPdu.VbList.Add(vb);

            var vbResults = snmp.Get(this.Version, loopSnmpGetPdu);

            if (vbResults != null && vbResults.ContainsKey(vb.Oid))
            {
                readResults.Add(vb.Oid, vbResults[vb.Oid]);
                hasOneSuccessfulOid = true;
            }
            else
            {
                // Failed OIDs are kept with a null value, so the result has one key per requested
                // OID.
                readResults.Add(vb.Oid, null);
            }
        }

        // If every OID failed, null is returned, as for a failed batch.
        return hasOneSuccessfulOid ? readResults : null;
    }

    public override bool Valid
    {
        get
        {
            // Uses the plain community without any context.
            var snmp = new SimpleSnmp(_ipAddress, _snmpCommunityString) { Timeout = this.Timeout };
            return snmp.Valid;
        }
    }
}
