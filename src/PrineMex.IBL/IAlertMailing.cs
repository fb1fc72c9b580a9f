/*
 * Two parameterless operations, one for report mailing and one for event alert mailing.
 */
namespace PrineMex.IBL {
    public interface IAlertMailing {
        void ReportMailing();
        void EventAlertMailing();
    }
}
