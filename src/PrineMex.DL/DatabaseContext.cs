/*
 * Sets up the Entity Framework 6 context for the data layer. The nested EfCodeConfiguration is
 * bound through the attribute on the class and registers SQL Server provider services plus the
 * shared _interceptor. Both constructors apply the same change-tracking settings, and model
 * building drops pluralized table names and loads the mapping configurations found in this
 * assembly.
 */
using System.Data.Entity;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Core;
using System.Data;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using PrineMex.DL;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using PrineMex.DL.Infrastructure;
using System.Data.Entity.SqlServer;
using System.Data.Entity.ModelConfiguration.Conventions;
using Z.EntityFramework.Plus;
using EntityFramework.Toolkit.Extensions;
using System.Transactions;
using System.Data.Entity.Infrastructure;

namespace PrineMex.DL
{
[DbConfigurationType(typeof(DatabaseContext.EfCodeConfiguration))]
public class DatabaseContext : Toolkit.LsDbContextBase<DatabaseContext>
{
    /// <summary>
    /// The compiler fills the three optional parameters with the caller's line, member name and
    /// file path. They go only to ConnectionCounter.RegisterConnection, so callers should leave
    /// them unset.
    /// </summary>
    public DatabaseContext([System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "")
        : base(Strings.yx(544623939), new NullDatabaseInitializer<DatabaseContext>(), IgnoreLogMessage)
	{
        // Override the connection string used when DatabaseContext is instantiated.
        if (Infrastructure.DB.Instance.ConnectionString != null)
        {
            // When DB.Instance holds a connection string, it replaces the one resolved by the base
            // constructor; a null there keeps the base value.
            this.Database.Connection.ConnectionString = Infrastructure.DB.Instance.ConnectionString;
        }

        Utilities.ConnectionCounter.RegisterConnection(
            this.Database.Connection, true, sourceLineNumber, memberName, sourceFilePath);
		this.Configuration.AutoDetectChangesEnabled = true;
		// With lazy loading and proxies off, navigation properties load only when included
		// explicitly. Entities are instances of the mapped classes themselves, so GetType() in the
		// error-detail helpers yields the real entity type.
		this.Configuration.LazyLoadingEnabled = false;
        this.Configuration.ValidateOnSaveEnabled = false;
        this.Configuration.ProxyCreationEnabled = false;

        if (!Infrastructure.DB.Instance.IsSqlServer)
        {
            // AllowQueryBatch is a static Z.EntityFramework.Plus setting, so this affects every
            // context in the process, and nothing shown sets it back.
            QueryIncludeOptimizedManager.AllowQueryBatch = false;
		}
	}
    /// <summary>
    /// Unlike the parameterless constructor, this one neither applies DB.Instance.ConnectionString
    /// nor registers with ConnectionCounter; keep the settings below in step with the other
    /// constructor.
    /// </summary>
    public DatabaseContext(IDbConnection existingConnection) 
        : base((DbConnection) existingConnection, IgnoreLogMessage)
    {
        this.Configuration.AutoDetectChangesEnabled = true;
        this.Configuration.LazyLoadingEnabled = false;
        this.Configuration.ValidateOnSaveEnabled = false;
        this.Configuration.ProxyCreationEnabled = false;

        if (!Infrastructure.DB.Instance.IsSqlServer)
        {
            QueryIncludeOptimizedManager.AllowQueryBatch = false;
        }
    }

    private static readonly IDbInterceptor _interceptor = new Toolkit.StringTrimmerInterceptor();

    private static void IgnoreLogMessage(string message)
    {
    }

    protected override void OnModelCreating(DbModelBuilder modelBuilder)
    {
        // Disable initializer
        //https://msdn.microsoft.com/en-us/data/jj819164
        //This willprevent EF trying to check whether the model computed from the configuration matches the tables in your database.
        Database.SetInitializer<DatabaseContext>(null);

        base.OnModelCreating(modelBuilder);

        // Remove Convention for table name
        modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

        // Apply mappings from this assembly
        modelBuilder.Configurations.AddFromAssembly(this.GetType().Assembly);
    }

    /// <summary>
    /// Entity Framework finds this class through the DbConfigurationType attribute; the single
    /// static _interceptor it adds is shared by all contexts.
    /// </summary>
    public class EfCodeConfiguration : DbConfiguration
    {
        public EfCodeConfiguration()
        {
            SetProviderServices(Strings.yx(544623911), SqlProviderServices.Instance);

            AddInterceptor(_interceptor);
        }
    }
}
}
