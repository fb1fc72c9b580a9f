using System;
using System.Data;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Transactions;
using EntityFramework.Toolkit;
using PrineMex.Utilities;
using PrineMex.IDL.Toolkit;
// ReSharper disable once CheckNamespace
using PrineMex.DL;

namespace PrineMex.DL.Toolkit {
	/// <summary>
	/// Wraps one IDbContext and disposes it only when this instance created it; a context passed in
	/// stays owned by the caller.
	/// </summary>
	public class ContextManager : IDisposable {
		#region Properties

		public IDbContext Context { get; }

		public bool IsContextOwner { get; }

		#endregion

		#region Constructor

		public ContextManager(IDbContextFactory contextFactory, IDbContext context = null, IDbConnection dbConnection = null, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "") {
			if (contextFactory == null) {
				throw new ArgumentNullException(nameof(contextFactory));
			}

			// Ownership follows the context argument alone: a supplied connection still yields an
			// owned context.
			IsContextOwner = context == null;
			// With a connection the line number sent is the fixed 33, not sourceLineNumber.
			Context = context ?? (dbConnection == null
				? contextFactory.Create(sourceLineNumber, memberName, sourceFilePath)
				: contextFactory.Create(dbConnection, 33, memberName, sourceFilePath));
		}

		#endregion

		#region Section > Change Tracker

		/// <summary>
		/// Needed when using legacy stored procedures and user manages its own transaction scope
		/// </summary>
		public void DisableChangeDetection() {
			((DbContext)Context).Configuration.AutoDetectChangesEnabled = false;
		}

		/// <summary>
		/// Reverts all pending added/modified/deleted entries so any subsequent call to SaveChanges method will be a no-op
		/// </summary>
		public void RevertPendingChanges() {
			var changeTracker = ((DbContext)Context).ChangeTracker;
			foreach (var entry in changeTracker.Entries()) {
				switch (entry.State) {
					case EntityState.Added:
					{
						// Added entries have no database row, so detaching them is the only way to
						// drop them.
						entry.State = EntityState.Detached;
					}
						break;
					case EntityState.Deleted:
					{
						// Setting Unchanged straight from Deleted is routed through Modified
						// first; the entity stays attached and is no longer queued for deletion.
						entry.State = EntityState.Modified;
						entry.State = EntityState.Unchanged;
					}
						break;
					case EntityState.Modified:
					{
						entry.State = EntityState.Unchanged;
					}
						break;
				}
			}
		}

		#endregion

		#region Section > Transaction

		/// <summary>
		/// Uses Context.Database.BeginTransaction() to manage transaction scope.
		/// This method and the ones below can only be only used when this instance is also responsible for creating the DbContext.
		/// </summary>
		/// <returns>Database transaction</returns>
		public DbContextTransaction BeginTransaction() {
			return ((DbContext)Context).Database.BeginTransaction();
		}

		/// <summary>
		/// Use default TransactionScope from System.Transaction
		/// </summary>
		/// <param name="timeoutInSeconds">Transaction timeout in seconds</param>
		/// <param name="action">Function to be carried out transactionally</param>
		/// <returns>Execution result</returns>
		public ServiceResult ExecuteInTransactionScope(double timeoutInSeconds, Action<IDbContext> action) {
			// Rejects borrowed contexts so a transaction is never opened on a context whose
			// lifetime the caller controls.
			if (!IsContextOwner) {
				throw new ApplicationException("We can only initialize a new transaction for the owner of the context!");
			}

			ServiceResult result = new ServiceResult();
			// RequiresNew starts an independent transaction even inside an ambient scope; the
			// timeout is converted from seconds, so 1.5 gives 1500 ms.
			using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.FromSeconds(timeoutInSeconds))) {
				try {
					action(Context);
					// Without Complete the scope rolls back when disposed.
					transaction.Complete();
				}
				catch (Exception e) {
					// Disposing here without Complete rolls the scope back; the using block's own
					// dispose then runs again on an already disposed scope.
					transaction.Dispose();
					// Failures are reported through the result instead of rethrown, so callers
					// must check ErrorMessage.
					result.ErrorMessage = e.Message;
				}
			}
			return result;
		}

		/// <summary>
		/// Use DbContext.Database.BeginTransaction
		/// </summary>
		/// <param name="action">Function to be carried out transactionally</param>
		/// <returns>Execution result</returns>
		public ServiceResult ExecuteInTransaction(Action<IDbContext> action) {
			if (!IsContextOwner) {
				throw new ApplicationException("We can only initialize a new transaction for the owner of the context!");
			}

			ServiceResult result = new ServiceResult();
			using (var transaction = BeginTransaction()) {
				try {
					action(Context);
					transaction.Commit();
				}
				catch (Exception e) {
					// Any exception from the action or from Commit rolls back and is turned into
					// an error message.
					transaction.Rollback();
					result.ErrorMessage = e.Message;
				}
			}
			return result;
		}

		/// <summary>
		/// Use DbContext.Database.BeginTransaction
		/// </summary>
		/// <param name="action">Function to be carried out transactionally</param>
		/// <returns>Execution result task</returns>
		public async Task<ServiceResult> ExecuteInTransactionAsync(Func<IDbContext, Task> action) {
			if (!IsContextOwner) {
				throw new ApplicationException("We can only initialize a new transaction for the owner of the context!");
			}

			ServiceResult result = new ServiceResult();
			using (var transaction = BeginTransaction()) {
				try {
					// The commit waits for the whole asynchronous action, so faults from the
					// awaited task also roll back.
					await action(Context);
					transaction.Commit();
				}
				catch (Exception e) {
					transaction.Rollback();
					result.ErrorMessage = e.Message;
				}
			}
			return result;
		}

		#endregion

		#region Section > IDisposable

		public void Dispose() {
			// A borrowed context is left alive for its owner.
			if (!IsContextOwner || Context == null) {
				return;
			}

			Context.Dispose();
		}

		#endregion

		public ChangeSet SaveChanges() {
			return Context.SaveChanges();
		}

		public async Task<ChangeSet> SaveChangesAsync() {
			return await Context.SaveChangesAsync();
		}
	}
}
