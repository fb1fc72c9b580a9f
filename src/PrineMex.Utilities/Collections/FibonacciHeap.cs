namespace PrineMex.Utilities.Collections
{
    /// <summary>
    /// The heap kind the deployment process queue is created as.
    /// </summary>
    public class FibonacciHeap<TKey, TValue> : Heap<TKey, TValue>
    {
    }
}
