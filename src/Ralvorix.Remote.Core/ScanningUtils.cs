/*
 * Copies length items from orig, starting at start, into a new array; indices out of range throw.
 */
namespace Ralvorix.Remote.Core
{
    class ScanningUtils
    {
        public static T[] slice<T>(T[] orig, int start, int length)
        {
            T[] arr = new T[length];
            for (int i = 0; i < length; i++)
                arr[i] = orig[start + i];
            return arr;
        }
    }
}
