/*
 * Builds DatabaseContext instances for IDbContext callers. It passes on the caller location
 * captured by the compiler attributes, or it wraps an existing connection; a null connection falls
 * back to the location-based overload.
 */
using System.Data;
using System.Runtime.CompilerServices;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;

// ReSharper disable once CheckNamespace
namespace PrineMex.DL.Toolkit {
	/// <summary>
	/// Default IDbContext factory
	/// </summary>
	public sealed class DbContextFactory : IDbContextFactory {
		#region Constructor

		public DbContextFactory() {
		}

		#endregion

		public IDbContext Create([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "") {
			return new DatabaseContext(sourceLineNumber, memberName, sourceFilePath);
		}

		public IDbContext Create(IDbConnection connection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "") {
			// A supplied connection is wrapped directly, and the caller location is used only on
			// the fallback path.
			if (connection != null) {
				return new DatabaseContext(connection);
			}

			return Create(sourceLineNumber, memberName, sourceFilePath);
		}
	}
}
