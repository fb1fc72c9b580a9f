namespace PrineMex.Utilities.Collections
{
    /// <summary>
    /// A priority queue of values ordered by a key; the deployment process queue is one.
    /// </summary>
    public abstract class Heap<TKey, TValue>
    {
    }
}
