/*
 * Same shape as IActiveScanning: run the ADSI schedule, interrupt it or continue it.
 */
namespace PrineMex.IBL {
    public interface IAdsiScheduleScanning {
        void Interrupt();
        void Continue();
        void ADSISchedule();
    }
}
