/*
 * Start and Stop pair with no arguments or return values.
 */
namespace PrineMex.Interfaces
{
    public interface IPrineMex
    {
        void Start();

        void Stop();

    }
}
