using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using PrineMex.IDL.AWS;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Utilities;

namespace PrineMex.IDL
{
  /// <summary>
  /// Base contract that every entity repository builds on; T must be a reference type so that it
  /// can act as an EF entity.
  /// </summary>
  public interface IRepositoryBase<T> : ILsGenericRepository<T>, ILsRepository where T : class
  {
    /// <summary>
    /// Adds the entity and saves at once; use AddNoSave to batch several changes into one save.
    /// </summary>
    T AddAndSave([NotNull] T entity, [NotNull] IDbContext context);
    /// <summary>
    /// FindById is overloaded by key type: Guid, int, nullable long or string, to match the
    /// entity's key.
    /// </summary>
    T FindById(Guid id, [NotNull] IDbContext context);
    T FindById(int id, [NotNull] IDbContext context);
    T FindById(long? id, [NotNull] IDbContext context);
    T FindById(string id, [NotNull] IDbContext context);
    /// <summary>
    /// Updates and saves at once; UpdateNoSave leaves saving to the caller.
    /// </summary>
    T UpdateAndSave([NotNull] T entity, IDbContext context);

    /// <summary>
    /// Unlike RemoveAndSaveMultiple, the name does not promise a save, so the caller may need to
    /// save.
    /// </summary>
    void RemoveMultiple(IEnumerable<T> entities, [NotNull] IDbContext context);
    void AddOrUpdateAndSave(IEnumerable<T> entities, [NotNull] IDbContext context);
    /// <summary>
    /// Adds the entity if it is new and updates it otherwise, then saves.
    /// </summary>
    T AddOrUpdateAndSave(T entity, [NotNull] IDbContext context);

    void RemoveAndSaveMultiple(IEnumerable<T> entities, [NotNull] IDbContext context);
    /// <summary>
    /// Removes every row of T and saves.
    /// </summary>
    void RemoveAllAndSave([NotNull] IDbContext context);

    /// <summary>
    /// Updates the specified entity.  This method requires no save to be called.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="context">The context.</param>
    T UpdateNoSave([NotNull] T entity, IDbContext context);

    /// <summary>
    /// Adds the specified entity.  This method requires no save to be called.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="context">The context.</param>
    T AddNoSave([NotNull] T entity, [NotNull] IDbContext context);
  }
}
