/*
 * Removes stale Active Directory users from the database and refreshes the rest, according to
 * per-server switches. Cleanup opens one connection and one context, loads the stored AD users
 * while passing the names of domains marked unavailable, and then runs up to three steps in a
 * fixed order. Each removal step returns only the users it kept, and that list feeds the next
 * step. A user dropped by the existence check is therefore never checked for being disabled and
 * never refreshed. All steps share the connection, the context and the unavailable-domain table
 * held in fields.
 */
using EntityFramework.Toolkit;
using PrineMex.Interfaces;
using PrineMex.DL;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace PrineMex
{
	[SuppressMessage("Usage", "CC0050:IDisposable object is not disposed", Justification = "Database is not intended to be disposed.")]
	public class AdUserCleanup
	{
		/// <summary>
		/// All six dependencies are required, and any null argument throws ArgumentNullException
		/// before any field is set.
		/// </summary>
		public AdUserCleanup(IDB db, ITsysASServersCachedRow server, IActiveDirectory activeDirectory, IAdUserManager adUserManager, IAssetUserRelationManager assetUserRelationManager, Hashtable domainsNotAvailableList)
		{
			if (db == null)
			{
				throw new ArgumentNullException(nameof(db));
			}

			if (server == null)
			{
				throw new ArgumentNullException(nameof(server));
			}

			if (activeDirectory == null)
			{
				throw new ArgumentNullException(nameof(activeDirectory));
			}

			if (adUserManager == null)
			{
				throw new ArgumentNullException(nameof(adUserManager));
			}

			if (assetUserRelationManager == null)
			{
				throw new ArgumentNullException(nameof(assetUserRelationManager));
			}

			if (domainsNotAvailableList == null)
			{
				throw new ArgumentNullException(nameof(domainsNotAvailableList));
			}

			_db = db;
			_server = server;
			_activeDirectory = activeDirectory;
			_adUserManager = adUserManager;
			_assetUserRelationManager = assetUserRelationManager;
			_domainsNotAvailableList = domainsNotAvailableList;
		}

		public void Cleanup()
		{
			// The connection and the context are both disposed when the cleanup ends, so all three
			// steps must finish inside this block; the refresh step also receives the raw
			// connection.
			using (System.Data.IDbConnection dbConnection = _db.NewDbConnection())
			using (var db = new DatabaseContext(dbConnection))
			{
				Logging.LogSection(LogSection.ADCLEAN, LogLevel.DBG, "Cleanup AD users");
				// The table's keys are cast to string, so a key of any other type would throw
				// InvalidCastException when the list is built.
				var adUsers = _adUserManager.GetAll(db, _domainsNotAvailableList.Keys.Cast<string>().ToList());

				// remove users
				if (_server.RMADUSER)
				{
					adUsers = RmAdUsers(db, adUsers);
				}

				if (_server.RMDIUSER)
				{
					adUsers = RmDiUsers(db, adUsers);
				}

				if (_server.REFRADUSERS)
				{
					RefrAdUsers(db, adUsers, dbConnection);
				}
			}
		}

		/// <summary>
		/// Deletes each user that the directory reports as not existing and returns the users that
		/// do exist. If removing a user throws, the error is logged and that user is left out of
		/// the returned list, so it is not processed by later steps in this run.
		/// </summary>
		private List<AdUser> RmAdUsers(DatabaseContext db, List<AdUser> adUsers)
		{
			var refrUser = new List<AdUser>();

			try
			{
				Logging.LogSection(LogSection.ADCLEAN, LogLevel.DBG, "Cleanup RMADUSER");

				foreach (var user in adUsers)
				{
					var username = user.Username;
					var domainname = user.Userdomain;

					if (!_activeDirectory.ObjectExistsInAD(username, domainname, _domainsNotAvailableList))
					{
						try
						{
							_adUserManager.RemoveBy(username, domainname, db);
							Logging.DBG(domainname + @"\" + username + " removed by AD user cleanup (does not exist in AD)");
						}
						catch (Exception ex)
						{
							Logging.DBG(ex, "Error during remove users not in AD: RMADUSER");
						}
					}
					else
					{
						refrUser.Add(user);
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Info(ex, "Error during remove users not in AD: CLEANUP RMADUSER ");
			}

			return refrUser;
		}

		/// <summary>
		/// Follows the same pattern as the existence check, but for users the directory reports as
		/// disabled. It deletes the user record first and then the user's asset-user relations.
		/// </summary>
		private List<AdUser> RmDiUsers(DatabaseContext db, List<AdUser> adUsers)
		{
			var refrUser = new List<AdUser>();

			try
			{
				Logging.LogSection(LogSection.ADCLEAN, LogLevel.DBG, "Cleanup RMDIUSER");
				foreach (var user in adUsers)
				{
					var username = user.Username;
					var domainname = user.Userdomain;

					if (_activeDirectory.ObjectDisabledInAD(username, domainname, _domainsNotAvailableList))
					{
						try
						{
							_adUserManager.RemoveBy(username, domainname, db);
							_assetUserRelationManager.RemoveBy(username, domainname, db);
							Logging.DBG(domainname + @"\" + username + " removed by AD disabled user cleanup (disabled in AD)");
						}
						catch (Exception ex)
						{
							Logging.DBG(ex, "RMDIUSER");
						}
					}
					else
					{
						refrUser.Add(user);
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Info(ex, "CLEANUP RMDIUSER ");
			}

			return refrUser;
		}

		private void RefrAdUsers(DatabaseContext db, List<AdUser> adUsers, System.Data.IDbConnection dbConnection)
		{
			try
			{
				Logging.LogSection(LogSection.ADCLEAN, LogLevel.DBG, "Cleanup REFRADUSERS");

				// Groups users by domain so that the lookup cache below starts empty for each
				// domain; for example, users a and b in CORP and user c in LAB give two groups.
				var dbUsersByDbName = adUsers
					.GroupBy(adUser => adUser.Userdomain).ToDictionary(
						dbUser => dbUser.Key,
						dbUser => dbUser.ToList());
				foreach (var dbUsers in dbUsersByDbName)
				{
					var checkedAdUsers = new Dictionary<string, object>(); // skip double checking of users
					foreach (var user in dbUsers.Value)
					{
						_activeDirectory.UserLookup(user.Username, user.Userdomain, _domainsNotAvailableList, dbConnection, ref checkedAdUsers, true);
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Info(ex, "CLEANUP REFRADUSERS ");
			}
		}

		#region Fields

		private readonly IDB _db;
		private readonly ITsysASServersCachedRow _server;
		private readonly IActiveDirectory _activeDirectory;
		private readonly IAdUserManager _adUserManager;
		private readonly IAssetUserRelationManager _assetUserRelationManager;
		/// <summary>
		/// Its keys are the domain names passed to GetAll, and the whole table is passed to every
		/// directory call.
		/// </summary>
		private readonly Hashtable _domainsNotAvailableList;

		#endregion Fields
	}
}
