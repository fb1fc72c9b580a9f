/*
 * Adds Bitlocker permissions through the caller's context.
 */
using EntityFramework.Toolkit;

namespace PrineMex.IBL {
    using PrineMex.Domain;

    public interface IRoleManager {
        void AddBitlockerPermissions(IDbContext context);
    }
}
