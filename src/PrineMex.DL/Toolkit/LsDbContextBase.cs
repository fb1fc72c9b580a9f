using System;
using System.Data.Common;
using System.Data.Entity;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Toolkit
{
    /// <summary>
    /// Base of the data layer's database contexts: the toolkit's change-tracking context.
    /// </summary>
    public abstract class LsDbContextBase<TContext> : DbContextBase<TContext> where TContext : DbContext
    {
        protected LsDbContextBase(string nameOrConnectionString, IDatabaseInitializer<TContext> databaseInitializer, Action<string> log)
            : base(nameOrConnectionString, databaseInitializer, log)
        {
        }

        protected LsDbContextBase(DbConnection existingConnection, Action<string> log)
            : base(existingConnection, log)
        {
        }
    }
}
