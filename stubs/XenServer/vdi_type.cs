// Stands in for XenAPI.vdi_type of the XenServer SDK for .NET (not served):
// the API enumeration "vdi_type"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum vdi_type
    {
        system,
        user,
        ephemeral,
        suspend,
        crashdump,
        ha_statefile,
        metadata,
        redo_log,
        rrd,
        pvs_cache,
        cbt_metadata,
        unknown
    }
}
