/*
 * Gives Antivirus records the repository base's data access through a context factory, adding no
 * queries or members of its own.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Repositories
{
    public class AntivirusRepository : RepositoryBase<Antivirus>,
        IAntivirusRepository
    {
        public AntivirusRepository(
            IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }
    }
}
