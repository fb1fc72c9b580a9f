/*
 * Generic Entity Framework repository for entity type T that reads, inserts, updates and deletes
 * through an IDbContext. Each method other than GetDbSet and the non-generic two-entity Update
 * (which delegates) wraps its work in a ContextManager built from the injected factory and the
 * caller's context, and works on cm.Context. Every write method ends with cm.SaveChanges, so each
 * call saves on its own; RemoveBy instead runs a Z.EntityFramework.Plus batch delete. Edits,
 * deletes and property marking rely on toolkit extension methods on the context such as Edit,
 * UndoChanges, ModifyProperties and Delete.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Core;
using EntityFramework.Toolkit.Extensions;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Toolkit
{
    public class LsGenericRepository<T> : ILsGenericRepository<T> where T : class
    {
        /// <summary>
        /// Factory handed to every ContextManager this class creates; it is protected so subclasses
        /// can build their own.
        /// </summary>
        protected readonly IDbContextFactory DbContextFactory;

        public LsGenericRepository(IDbContextFactory dbContextFactory)
        {
            // A null factory is rejected at construction rather than when the first ContextManager
            // is built.
            if (dbContextFactory == null)
                throw new ArgumentNullException("dbContextFactory");

            this.DbContextFactory = dbContextFactory;
        }

        /// <summary>
        /// Returns the caller's DbSet directly, with no ContextManager, so the query is deferred
        /// and runs on that context only when enumerated.
        /// </summary>
        public IQueryable<T> GetDbSet(IDbContext context)
        {
            return context.Set<T>();
        }

        #region Read

        #region GetAll

        public virtual IList<T> GetAll(IDbContext context)
        {
            using (ContextManager cm = new ContextManager(this.DbContextFactory, context))
            {
                return cm.Context.Set<T>().ToList();
            }
        }

        public virtual IList<T> GetAllAsNoTracking(IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // AsNoTracking returns entities the context does not track, so later edits to them
                // are not detected by that context.
                return cm.Context.Set<T>().AsNoTracking().ToList();
            }
        }
        #endregion

        public T FindById(object[] ids, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Find takes key values in the entity's key order, checks already tracked entities
                // before querying, and returns null when nothing matches.
                return cm.Context.Set<T>().Find(ids);
            }
        }


        #region Find

        /// <summary>
        /// Because this is an iterator, the ContextManager is created only on the first MoveNext
        /// and disposed when enumeration ends or the enumerator is disposed; a caller that never
        /// enumerates never creates it.
        /// </summary>
        public IEnumerable<T> FindByAsEnumerable(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                foreach (var item in cm.Context.Set<T>().Where(predicate))
                    yield return item;
            }
        }

        public IList<T> FindBy(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // ToList forces the lazy enumeration while this method's ContextManager is still
                // in scope, and cm.Context is passed so the inner call uses the same context.
                return FindByAsEnumerable(predicate, cm.Context).ToList();
            }
        }

        public IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return cm.Context.Set<T>().Where(predicate).AsNoTracking().ToList();
            }
        }
        #endregion

        #region FirstOrDefault

        public T FirstOrDefault(IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return cm.Context.Set<T>().FirstOrDefault();
            }
        }

        public T FirstOrDefault(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Returns null when no row matches the predicate.
                return cm.Context.Set<T>().Where(predicate).FirstOrDefault();
            }
        }

        public bool Any(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Returns true if at least one row matches, without materialising any entity.
                return cm.Context.Set<T>().Any(predicate);
            }
        }

        #endregion
        #endregion

        #region Create/Update

        #region Add

        public virtual T Add(T entity, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Set.Add returns the entity instance it was given; after SaveChanges any
                // store-generated keys are set on it.
                var res = cm.Context.Set<T>().Add(entity);
                cm.SaveChanges();
                return res;
            }
        }

        public virtual TDerived Add<TDerived>(TDerived entity, IDbContext context) where TDerived : class, T
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Uses the derived type's set so the entity is added as TDerived and the result
                // keeps that static type.
                var res = cm.Context.Set<TDerived>().Add(entity);
                cm.SaveChanges();
                return res;
            }
        }

        public virtual IEnumerable<T> AddRange(IEnumerable<T> entity, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // All entities in the range are persisted by the single SaveChanges below.
                var res = cm.Context.Set<T>().AddRange(entity);
                cm.SaveChanges();
                return res;
            }
        }
        #endregion

        #region AddOrUpdate

        public virtual T AddOrUpdate(T entity, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // AddOrUpdate is an extension on DbContext, so the managed context must be a
                // DbContext; the cast throws InvalidCastException otherwise.
                var res = ((DbContext)cm.Context).AddOrUpdate(entity);
                cm.SaveChanges();
                return res;
            }
        }

        #endregion

        #region Update

        public virtual T Update(T entity, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var res = cm.Context.Edit(entity);
                cm.SaveChanges();
                return res;
            }
        }

        public virtual T Update(T entity, T updateEntity, IDbContext context)
        {
            // Delegates to the generic overload with TDerived = T so both paths share one
            // implementation.
            return Update<T>(entity, updateEntity, context);
        }

        public virtual TDerived Update<TDerived>(TDerived entity, TDerived updateEntity, IDbContext context) where TDerived : class, T
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var res = cm.Context.Edit(entity, updateEntity);
                cm.SaveChanges();
                return res;
            }
        }


        public virtual T UpdateProperties<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // UndoChanges is applied before the listed properties are marked; names come from
                // each expression via GetPropertyInfo, e.g. x => x.Name gives "Name".
                cm.Context.UndoChanges(entity);
                var propertyNames = propertyExpressions.Select(p => p.GetPropertyInfo().Name).ToArray();
                cm.Context.ModifyProperties(entity, propertyNames);
                cm.SaveChanges();
                return entity;
            }
        }

        public virtual T UpdateProperty<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // UpdateProperties already saves once with the entity's current values; the new
                // value is assigned afterwards by reflection and persisted by the second
                // SaveChanges below.
                entity = UpdateProperties(entity, new Expression<Func<T, TValue>>[] { propertyExpression }, cm.Context);
                // GetProperty looks the name up as a public instance property of T; if none is
                // found it returns null and SetValue throws NullReferenceException.
                typeof(T).GetProperty(propertyExpression.GetPropertyInfo().Name).SetValue(entity, value);
                cm.SaveChanges();
                return entity;
            }
        }

        public T UpdateMultipleProperties<TValue>(T entity, Dictionary<string, TValue> properties, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Dictionary keys must be public property names of T; they are marked modified
                // first, then each value is written by reflection, and one SaveChanges persists
                // them all.
                cm.Context.UndoChanges(entity);
                cm.Context.ModifyProperties(entity, properties.Keys.ToArray());
                foreach (var keyValuePair in properties)
                    typeof(T).GetProperty(keyValuePair.Key).SetValue(entity, keyValuePair.Value);
                cm.SaveChanges();
                return entity;
            }
        }
        #endregion

        #endregion

        #region Delete

        public virtual T RemoveAndSave(T entity, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The entity returned by the toolkit Delete extension is passed back after the
                // save.
                var deletedEntity = cm.Context.Delete(entity);
                cm.SaveChanges();
                return deletedEntity;
            }
        }
        public virtual int RemoveBy(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The Z.EntityFramework.Plus Delete issues a batch DELETE in the database without
                // loading entities or calling SaveChanges, and returns the number of rows removed.
                return cm.Context.Set<T>().Where(predicate).Delete();
            }
        }
        #endregion

        #region Batch updates

        public virtual int UpdateBy(Expression<Func<T, bool>> predicate, Expression<Func<T, T>> updateAction, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The batch Update runs immediately as one UPDATE and returns affected rows, e.g.
                // 3 matching rows gives 3; the SaveChanges after it only writes other pending
                // tracked changes.
                int rowsAffected = cm.Context.Set<T>().Where(predicate).Update(updateAction);
                cm.SaveChanges();
                return rowsAffected;
            }
        }

        #endregion

        #region Additional Load

        public virtual void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IDbContext context) where TEntity : class where TProperty : class
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // TEntity is independent of T, so a navigation property of any entity type can be
                // loaded through this repository.
                cm.Context.LoadReferenced(entity, navigationProperty);
                cm.SaveChanges();
            }
        }
        #endregion
    }
}
