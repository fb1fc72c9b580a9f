// Stands in for VMware.Vim.ManagedEntityStatus of the vSphere .NET SDK (not served): the API's enumeration,
// with its members spelt as on the wire.
namespace VMware.Vim
{
    public enum ManagedEntityStatus
    {
        gray,
        green,
        yellow,
        red
    }
}
