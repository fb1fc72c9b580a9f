/*
 * Carries one enabled flag for a state change notification.
 */
namespace PrineMex.LECServiceAgent.Domain
{
    public class ChangeManagerStateEventArgs
    {
        public bool IsEnabled { get; set; }
    }
}
