/*
 * Applies credentials to an Asset through both a raw IDbConnection and an IDbContext, with a
 * custom-OID flag.
 */
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.BaseClasses;
using PrineMex.Utilities.Credentials;

internal interface ICredentialUpdater
{
    void UpdateCredentials(Asset asset, IEnumerable<ICredential> credentials, IDbConnection connection, IDbContext context, bool useCustomOids);
}
