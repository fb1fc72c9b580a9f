// Stands in for VMware.Vim.VirtualMachineToolsStatus of the vSphere .NET SDK (not served): the API's enumeration,
// with its members spelt as on the wire.
namespace VMware.Vim
{
    public enum VirtualMachineToolsStatus
    {
        toolsNotInstalled,
        toolsNotRunning,
        toolsOld,
        toolsOk
    }
}
