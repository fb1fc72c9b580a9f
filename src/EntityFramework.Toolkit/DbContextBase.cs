using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EntityFramework.Toolkit.Exceptions;

namespace EntityFramework.Toolkit
{
    /// <summary>
    /// DbContext that implements IDbContext on its own change tracker.
    /// </summary>
    public abstract class DbContextBase<TContext> : DbContext, IDbContext where TContext : DbContext
    {
        protected DbContextBase(string nameOrConnectionString, IDatabaseInitializer<TContext> databaseInitializer, Action<string> log = null)
            : base(nameOrConnectionString)
        {
            Database.SetInitializer(databaseInitializer);
            if (log != null)
            {
                this.Database.Log = log;
            }
        }

        /// <summary>
        /// The caller keeps owning the connection; disposing the context leaves it open.
        /// </summary>
        protected DbContextBase(DbConnection existingConnection, Action<string> log = null)
            : base(existingConnection, false)
        {
            if (log != null)
            {
                this.Database.Log = log;
            }
        }

        public virtual TEntity Edit<TEntity>(TEntity entity) where TEntity : class
        {
            var entry = this.AttachIfDetached(entity);
            entry.State = EntityState.Modified;
            return entity;
        }

        public virtual TEntity Edit<TEntity>(TEntity originalEntity, TEntity updateEntity) where TEntity : class
        {
            var entry = this.AttachIfDetached(originalEntity);
            entry.CurrentValues.SetValues(updateEntity);
            return originalEntity;
        }

        public virtual TEntity Delete<TEntity>(TEntity entity) where TEntity : class
        {
            this.AttachIfDetached(entity);
            return this.Set<TEntity>().Remove(entity);
        }

        public virtual void UndoChanges<TEntity>(TEntity entity) where TEntity : class
        {
            var entry = this.Entry(entity);
            switch (entry.State)
            {
                case EntityState.Detached:
                    return;
                case EntityState.Added:
                    entry.State = EntityState.Detached;
                    return;
                case EntityState.Modified:
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    return;
                case EntityState.Deleted:
                    entry.State = EntityState.Unchanged;
                    return;
            }
        }

        public virtual void ModifyProperties<TEntity>(TEntity entity, params string[] propertyNames) where TEntity : class
        {
            var entry = this.AttachIfDetached(entity);
            foreach (var propertyName in propertyNames ?? new string[0])
            {
                // A property outside the model stands for a mapped one (another name for its
                // value): that one is written when the changes are detected on saving.
                if (entry.CurrentValues.PropertyNames.Contains(propertyName))
                {
                    entry.Property(propertyName).IsModified = true;
                }
            }
        }

        public virtual void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty)
            where TEntity : class
            where TProperty : class
        {
            var entry = this.AttachIfDetached(entity);
            var memberExpression = navigationProperty.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException("The expression must name a navigation property.", nameof(navigationProperty));
            }

            string name = memberExpression.Member.Name;
            if (typeof(IEnumerable).IsAssignableFrom(typeof(TProperty)) && typeof(TProperty) != typeof(string))
            {
                var collection = entry.Collection(name);
                if (!collection.IsLoaded)
                {
                    collection.Load();
                }
            }
            else
            {
                var reference = entry.Reference(name);
                if (!reference.IsLoaded)
                {
                    reference.Load();
                }
            }
        }

        ChangeSet IDbContext.SaveChanges()
        {
            var changes = this.GetChanges();
            try
            {
                int rows = base.SaveChanges();
                return new ChangeSet(typeof(TContext), changes, rows);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                throw new UpdateConcurrencyException(ex.Message, ex);
            }
        }

        async Task<ChangeSet> IDbContext.SaveChangesAsync()
        {
            var changes = this.GetChanges();
            try
            {
                int rows = await base.SaveChangesAsync().ConfigureAwait(false);
                return new ChangeSet(typeof(TContext), changes, rows);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                throw new UpdateConcurrencyException(ex.Message, ex);
            }
        }

        private List<Change> GetChanges()
        {
            if (this.Configuration.AutoDetectChangesEnabled)
            {
                this.ChangeTracker.DetectChanges();
            }

            return this.ChangeTracker.Entries()
                .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted)
                .Select(e => new Change(e.Entity, e.State))
                .ToList();
        }

        private DbEntityEntry<TEntity> AttachIfDetached<TEntity>(TEntity entity) where TEntity : class
        {
            var entry = this.Entry(entity);
            if (entry.State == EntityState.Detached)
            {
                this.Set<TEntity>().Attach(entity);
            }

            return entry;
        }
    }
}
