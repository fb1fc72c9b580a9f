/*
 * Contract exposing a server name and two parameterless run entry points.
 */
namespace PrineMex.IBL.Privacy
{
    public interface IPrivacyManager
    {
        string ServerName();
        void RunMetrics();
        void RunNotifications();
    }
}
