/*
 * Three parameterless operations that run active scanning and interrupt or continue it.
 */
namespace PrineMex.IBL {
    public interface IActiveScanning {
        void Interrupt();
        void Continue();
        void ActiveScan();
    }
}
