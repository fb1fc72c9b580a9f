using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;

namespace PrineMex.DL.Repositories
{
    public class SystemCredentialRepository : RepositoryBase<SystemCredential>, ISystemCredentialRepository
    {
        public SystemCredentialRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns every credential whose Credtype equals the given value, or an empty list when
        /// none match.
        /// </summary>
        public IList<SystemCredential> GetByCredentialType(int credentialType, IDbContext context)
        {
            return FindBy(sc => sc.Credtype == credentialType, context);
        }

        public IList<SystemCredential> GetByCredentialTypes(int[] credentialTypes, IDbContext context)
        {
            // Null or empty input returns a new empty list without querying.
            if (credentialTypes.IsNullOrEmpty()) return new List<SystemCredential>(0);

            // A single type goes through the equality query instead of Contains.
            if (credentialTypes.Length == 1)
            {
                return GetByCredentialType(credentialTypes[0], context);
            }

            // Contains on the array is translated by Entity Framework into an IN list over the
            // given types.
            return FindBy(sc => credentialTypes.Contains(sc.Credtype), context);
        }

        /// <summary>
        /// Names of all other credentials, used to check a name against the rest; duplicate names
        /// are kept.
        /// </summary>
        public IList<string> GetExistingCredentialNamesWithoutCurrentCredential(int credId, IDbContext context)
        {
            return GetAll(context).Where(systemCredential => systemCredential.Credid != credId)
                .Select(systemCredential => systemCredential.Name).ToList();
        }

        /// <summary>
        /// Find out if saving the credential passed in would cause a name collision by comparing it with the data model's list
        /// of existing credentials. Use this in scenarios when we need to generate a unique name and a copy was just made.
        /// </summary>
        /// <param name="credential">The credential with the name we want to save.</param>
        /// <param name="context">Repository context. </param>
        /// <returns>Whether there is a name collision.</returns>
        public bool DoesCurrentCredentialNameExistInDb(SystemCredential credential, IDbContext context)
        {
            // The credential's own row is excluded by Credid, so saving an unchanged name is not
            // reported as a collision.
            return GetAll(context)
                .Where(systemCredential => systemCredential.Credid != credential.Credid)
                .Any(systemCredential => systemCredential.Name == credential.Name);
        }

        public IList<string> GetExistingCredentialNames(IDbContext context)
        {
            return GetAll(context).Select(systemCredential => systemCredential.Name).ToList();
        }

        /// <summary>
        /// Only the first credential of the given type is changed; if none exists, nothing is
        /// written.
        /// </summary>
        public void UpdateGlobalCredential(IDbContext context, CredentialType credentialType,
            string username, string password,
            int? keyHash, string intuneAppId = null, string azureAppId = null)
        {
            var credential = GetAll(context).FirstOrDefault(cred => cred.Credtype == (int)credentialType);

            if (credential != null)
            {
                credential.Username = username;
                credential.Password = password;
                // Username, password and key hash are always overwritten, even with null.
                credential.KeyHash = keyHash;

                // A null app id leaves the stored value untouched; a non-null string that is not a
                // GUID makes the Guid constructor throw before anything is saved.
                if (intuneAppId != null)
                {
                    credential.IntuneApplicationId = new System.Guid(intuneAppId);
                }

                if (azureAppId != null)
                {
                    credential.AzureApplicationId = new System.Guid(azureAppId);
                }

                UpdateAndSave(credential, context);
            }
        }
    }
}
