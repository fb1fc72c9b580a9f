using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.ELinq;
using PrineMex.IDL;
using Z.EntityFramework.Plus;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories.Base
{
    /// <summary>
    /// Generic repository whose save methods each call SaveChanges on the context they used, so
    /// every call commits at once.
    /// </summary>
    public partial class RepositoryBase<T> :
        LsGenericRepository<T>, IRepositoryBase<T>
        where T : class
    {
        protected RepositoryBase(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Adds the entity and commits it. The entity returned is the one from Add, not a reload
        /// from the database.
        /// </summary>
        public T AddAndSave(
            T entity,
            IDbContext context
        )
        {
            using var manager = new ContextManager(this.DbContextFactory, context);
            var entityInDb = this.Add(entity, manager.Context);
            manager.Context.SaveChanges();
            return entityInDb;
        }

        /// <summary>
        /// Each overload wraps the key in a one-element array for the base lookup, so these only
        /// fit entities with a single-column key.
        /// </summary>
        public T FindById(Guid id, IDbContext context)
        {
            return base.FindById(new object[] { id }, context);
        }

        public T FindById(int id, IDbContext context)
        {
            return base.FindById(new object[] { id }, context);
        }

        /// <summary>
        /// A null id is still passed on inside the key array.
        /// </summary>
        public T FindById(long? id, IDbContext context)
        {
            return base.FindById(new object[] { id }, context);
        }

        public T FindById(string id, IDbContext context)
        {
            return base.FindById(new object[] { id }, context);
        }

        public T UpdateAndSave(
            T entity,
            IDbContext context
        )
        {
            using var manager = new ContextManager(
                this.DbContextFactory, context
            );

            var updatedEntity = this.Update(entity, manager.Context);
            manager.Context.SaveChanges();

            return updatedEntity;
        }

        /// <summary>
        /// Every entity is queued first and all are committed with one SaveChanges call. An empty
        /// sequence still calls SaveChanges.
        /// </summary>
        public void AddOrUpdateAndSave(IEnumerable<T> entities, IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);

            foreach (var entity in entities)
                _ = this.AddOrUpdate(entity, manager.Context);

            manager.Context.SaveChanges();
        }

        public T AddOrUpdateAndSave(
            T entity,
            IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);

            var updatedEntity = this.AddOrUpdate(entity, manager.Context);
            manager.Context.SaveChanges();

            return updatedEntity;
        }

        /// <summary>
        /// Marks the matching rows as removed but does not save; the removal only reaches the
        /// database when the caller saves that same context.
        /// </summary>
        public void RemoveMultiple(IEnumerable<T> entities, IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);

            // Materialised once so the sequence is enumerated a single time for both the attach
            // and the key match.
            var entitiesToRemove = entities.ToList();

            manager.Context.Set<T>().AttachRange(entitiesToRemove);

            var entitiesInDb = manager.Context.Set<T>().WhereKey(entity => entity).In(entitiesToRemove)?.ToList();
            // Nothing is removed when the key lookup yields null or no rows.
            if (entitiesInDb is not { Count: > 0 })
                return;

            manager.Context.Set<T>().RemoveRange(entitiesInDb);
        }

        /// <summary>
        /// Same as RemoveMultiple, followed by SaveChanges.
        /// </summary>
        public void RemoveAndSaveMultiple(IEnumerable<T> entities, IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);

            var entitiesToRemove = entities.ToList();

            manager.Context.Set<T>().AttachRange(entitiesToRemove);

            var entitiesInDb = manager.Context.Set<T>().WhereKey(entity => entity).In(entitiesToRemove)?.ToList();
            if (entitiesInDb is not { Count: > 0 })
                return;

            manager.Context.Set<T>().RemoveRange(entitiesInDb);
            manager.Context.SaveChanges();
        }

        public void RemoveAllAndSave(IDbContext context)
        {
            using var manager = new ContextManager(
                this.DbContextFactory, context
            );

            // Delete issues a bulk delete straight to the database, bypassing the change tracker,
            // so the SaveChanges that follows does not carry these rows.
            _ = manager.Context.Set<T>().Delete();

            manager.Context.SaveChanges();
        }


        /// <summary>
        /// Edits on the given context directly, without ContextManager, so nothing is saved and
        /// context has to be non-null.
        /// </summary>
        public T UpdateNoSave(
           T entity,
           IDbContext context
       )
        {
            return context.Edit(entity);
        }
        /// <summary>
        /// Adds to the set without saving.
        /// </summary>
        public T AddNoSave(T entity,
            IDbContext context)
        {

            using var manager = new ContextManager(
                DbContextFactory, context
            );
            return manager.Context.Set<T>().Add(entity);
        }
    }
}
