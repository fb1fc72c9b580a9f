using System;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EntityFramework.Toolkit
{
    /// <summary>
    /// The unit of work the repositories run on: the entity sets of one database context plus the
    /// change operations that act on its change tracker.
    /// </summary>
    public interface IDbContext : IDisposable
    {
        Database Database { get; }

        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        /// <summary>
        /// Attaches the entity (when detached) and marks it modified.
        /// </summary>
        TEntity Edit<TEntity>(TEntity entity) where TEntity : class;

        /// <summary>
        /// Copies the values of updateEntity onto originalEntity and returns originalEntity.
        /// </summary>
        TEntity Edit<TEntity>(TEntity originalEntity, TEntity updateEntity) where TEntity : class;

        /// <summary>
        /// Marks the entity deleted; the row goes on the next save.
        /// </summary>
        TEntity Delete<TEntity>(TEntity entity) where TEntity : class;

        /// <summary>
        /// Drops pending changes of the entity: current values go back to the original ones.
        /// </summary>
        void UndoChanges<TEntity>(TEntity entity) where TEntity : class;

        /// <summary>
        /// Marks only the named properties modified.
        /// </summary>
        void ModifyProperties<TEntity>(TEntity entity, params string[] propertyNames) where TEntity : class;

        /// <summary>
        /// Loads one reference or collection navigation property of the entity.
        /// </summary>
        void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty)
            where TEntity : class
            where TProperty : class;

        ChangeSet SaveChanges();

        Task<ChangeSet> SaveChangesAsync();
    }
}
