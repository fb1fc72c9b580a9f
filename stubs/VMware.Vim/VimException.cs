// Stands in for VMware.Vim.VimException of the vSphere .NET SDK (not served): a fault the vSphere web
// service answered with.
using System;

namespace VMware.Vim
{
    public class VimException : Exception
    {
        public VimException(string message)
            : base(message)
        {
        }
    }
}
