/*
 * Removes and lists Active Directory users through the user repository, using a database context
 * supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;

namespace PrineMex.BL.ActiveDirectory
{
    public class AdUserManager : IAdUserManager
    {
        #region Fields
        private readonly IAdUserRepository _adUserRepository;
        #endregion

        #region Initialization
        public AdUserManager(IAdUserRepository adUserRepository)
        {
            _adUserRepository = adUserRepository ?? throw new ArgumentNullException(nameof(adUserRepository));
        }
        #endregion

        #region Methods

        public void RemoveBy(string username, string userdomain, IDbContext context)
        {
            // Deletes only the users whose name and domain both equal the given values.
            _adUserRepository.RemoveBy(x => x.Username == username && x.Userdomain == userdomain, context);
        }

        public List<AdUser> GetAll(IDbContext context, List<string> excludedDomains)
        {
            // Domains are excluded by a case-insensitive invariant comparison, so CORP in the list
            // also drops users of corp.
            return _adUserRepository.GetAll(context).Where(x => !excludedDomains.Contains(x.Userdomain, StringComparer.InvariantCultureIgnoreCase)).ToList();
        }
        #endregion
    }
}
