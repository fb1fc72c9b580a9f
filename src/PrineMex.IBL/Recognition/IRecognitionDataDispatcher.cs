/*
 * Contract offering two asynchronous dispatch entry points, one peek-based and one dequeue-based.
 */
using System.Threading.Tasks;

namespace PrineMex.IBL.Recognition
{
    public interface IRecognitionDataDispatcher
    {
        Task DispatchUsingPeek();
        Task DispatchUsingDequeue();
    }
}
