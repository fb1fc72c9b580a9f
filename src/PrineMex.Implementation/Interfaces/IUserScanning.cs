/*
 * A single parameterless UserSchedule entry point with no return value.
 */
namespace PrineMex.Interfaces
{
    public interface IUserScanning
    {
        void UserSchedule();
    }
}
