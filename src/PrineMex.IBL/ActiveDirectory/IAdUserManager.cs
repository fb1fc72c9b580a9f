/*
 * Removes AD users by username and domain, and lists all users outside a given set of excluded
 * domains, both through a caller-supplied context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using System.Collections.Generic;

namespace PrineMex.IBL.ActiveDirectory {
    public interface IAdUserManager {
        void RemoveBy(string username, string domain, IDbContext context);
        List<AdUser> GetAll(IDbContext context, List<string> excludeDomains);
    }
}
