using System.IO;

namespace PrineMex.SA.Recognition
{
    /// <summary>
    /// The loader of this assembly's protected (virtualized) method bodies. Their resource is not
    /// in the tree: the stream it gives is empty, so there is nothing to run.
    /// </summary>
    internal static class ResourceLoader
    {
        private static readonly StackInterpreter Interpreter = new StackInterpreter();

        public static StackInterpreter GetInterpreter()
        {
            return Interpreter;
        }

        public static Stream GetResourceStream()
        {
            return Stream.Null;
        }
    }
}
