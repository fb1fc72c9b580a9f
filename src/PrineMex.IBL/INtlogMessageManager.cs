/*
 * Finds an Ntlog message by its text, gets or creates one, or adds and saves one through a
 * context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL {
    public interface INtlogMessageManager {
        NtlogMessage GetNtlogMessageByMessage(string eventMessage);
        NtlogMessage GetOrCreateNtLogMessage(string eventMessage);
        void AddAndSave(NtlogMessage ntlogMessage, IDbContext context);
    }
}
