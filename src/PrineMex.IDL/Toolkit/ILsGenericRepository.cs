/*
 * Declares the generic entity repository that the other repository interfaces extend. It covers
 * querying, adding, updating, removing and loading related data for any class type T. Every member
 * takes a database context, and only GetAll, the non-generic Add and RemoveBy let it be omitted.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using System.Linq;

namespace PrineMex.IDL.Toolkit
{
    public interface ILsGenericRepository<T> : ILsRepository where T : class
    {
        /// <summary>
        /// Returns an IQueryable, so filters composed on it stay untranslated until the query is
        /// enumerated.
        /// </summary>
        IQueryable<T> GetDbSet(IDbContext context);
        IList<T> GetAll(IDbContext context = null);
        /// <summary>
        /// Takes the key values as an object array, so a composite key can be passed as several
        /// values.
        /// </summary>
        T FindById(object[] ids, IDbContext context);
        /// <summary>
        /// Returns IEnumerable where FindBy returns IList, so the results need not be materialized
        /// on return.
        /// </summary>
        IEnumerable<T> FindByAsEnumerable(Expression<Func<T, bool>> predicate, IDbContext context);
        IList<T> FindBy(Expression<Func<T, bool>> predicate, IDbContext context);
        IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IDbContext context);
        T FirstOrDefault(IDbContext context);
        T FirstOrDefault(Expression<Func<T, bool>> predicate, IDbContext context);
        bool Any(Expression<Func<T, bool>> predicate, IDbContext context);
        T Add(T entity, IDbContext context = null);
        /// <summary>
        /// Keeps the derived type in the result, and unlike the other Add its context has no
        /// default.
        /// </summary>
        TDerived Add<TDerived>(TDerived entity, IDbContext context) where TDerived : class, T;
        IEnumerable<T> AddRange(IEnumerable<T> entity, IDbContext context);
        IList<T> GetAllAsNoTracking(IDbContext context);
        T AddOrUpdate(T entity, IDbContext context);
        T Update(T entity, IDbContext context);
        T Update(T entity, T updateEntity, IDbContext context);
        TDerived Update<TDerived>(TDerived entity, TDerived updateEntity, IDbContext context) where TDerived : class, T;
        /// <summary>
        /// Every selector in the array shares the one TValue type, so properties of different types
        /// need separate calls.
        /// </summary>
        T UpdateProperties<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IDbContext context);
        T UpdateProperty<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value, IDbContext context);
        T RemoveAndSave(T entity, IDbContext context);
        int RemoveBy(Expression<Func<T, bool>> predicate, IDbContext context = null);
        /// <summary>
        /// Takes a filter plus an expression that builds the new entity value, and returns an int.
        /// </summary>
        int UpdateBy(Expression<Func<T, bool>> predicate, Expression<Func<T, T>> updateAction, IDbContext context);
        /// <summary>
        /// TEntity is independent of T, so a navigation can be loaded on any reference-type entity,
        /// and the navigated property must be a reference type too.
        /// </summary>
        void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IDbContext context)
            where TEntity : class
            where TProperty : class;
    }
}
