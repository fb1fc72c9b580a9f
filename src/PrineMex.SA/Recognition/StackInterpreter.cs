using System.IO;

namespace PrineMex.SA.Recognition
{
    /// <summary>
    /// The runner of this assembly's protected (virtualized) method bodies. The bodies are not in the
    /// tree, so an entry point runs nothing and leaves the parameters as they were, like the
    /// hidden-string lookups that decode nothing.
    /// </summary>
    internal sealed class StackInterpreter
    {
        public void InvokeEntryPoint(Stream bodies, string entryPoint, object[] parameters)
        {
        }
    }
}
