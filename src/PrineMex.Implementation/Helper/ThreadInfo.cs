/*
 * Holds a thread id, a name and the Asset one computer-scan thread works on, as passed to
 * ThreadComputer.CreateThread.
 */
using PrineMex.BaseClasses;

namespace PrineMex.Helper
{
    public class Threadinfo
    {
        public int Threadid;
        public string Threadname;
        public Asset Asset;

        public string GetThreadId()
        {
            // Zero-pads to three digits: 5 gives "005", and 123 or longer ids are unchanged.
            switch (Threadid.ToString().Length) {
                case 1:
                    return "00" + Threadid.ToString();
                case 2:
                    return "0" + Threadid.ToString();
                default:
                    return Threadid.ToString();
            }
        }
    }
}
