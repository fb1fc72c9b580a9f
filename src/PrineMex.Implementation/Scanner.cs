/// <summary>
/// The scanners that hand their SNMP results to the OID manager, by number.
/// </summary>
internal static class Scanner
{
    public const int Snmp = 1;
}
