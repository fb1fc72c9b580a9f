// Stands in for XenAPI.vbd_type of the XenServer SDK for .NET (not served):
// the API enumeration "vbd_type"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum vbd_type
    {
        CD,
        Disk,
        Floppy,
        unknown
    }
}
