/*
 * Stamps the current database time into chosen date columns of the single SystemUpdate row,
 * picking columns by matching enum names to property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.DL.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using SystemUpdate_Enum = PrineMex.Domain.Enums.SystemUpdate;

namespace PrineMex.DL.Repositories
{
    public class SystemUpdateRepository : RepositoryBase<SystemUpdate>, ISystemUpdateRepository
    {
        /// <summary>
        /// Built once for the type; the lookup ignores case, so an enum member named Foo finds a
        /// property named foo.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> LastSyncDateProperties =
            typeof(SystemUpdate).GetProperties().ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);

        private readonly IDateTimeService _dateTimeService;

        public SystemUpdateRepository(IDateTimeService dateTimeService, IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
            // A null service fails construction at once with ArgumentNullException.
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void UpdateCacheItems(IDbContext context, params SystemUpdate_Enum[] collectionToUpdate)
        {
            // The caller's context is passed to ContextManager, and the query below reads through
            // contextManager.Context.
            using (var contextManager = new ContextManager(DbContextFactory, context, null, 29, memberName: nameof(SystemUpdateRepository), sourceFilePath: nameof(UpdateCacheItems)))
            {
                var systemUpdate = GetAll(contextManager.Context).FirstOrDefault();
                // With no SystemUpdate row, nothing is set or written.
                if (systemUpdate == null) return;

                foreach (var update in collectionToUpdate)
                {
                    // Enum values with no property of the same name are skipped silently.
                    if (LastSyncDateProperties.TryGetValue(update.ToString(), out var property) && property != null)
                    {
                        // The time service is called once per matched value, so each property gets
                        // its own reading.
                        property.SetValue(systemUpdate, _dateTimeService.GetDatabaseDateTime());
                    }
                }

                // Update runs once, after every requested property has been set.
                Update(systemUpdate, context);
            }
        }
    }
}
