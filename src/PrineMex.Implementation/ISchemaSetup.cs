/*
 * One call that prepares schema on a caller-supplied IDbConnection.
 */
using System.Data;

internal interface ISchemaSetup
{
    void EnsureSchema(IDbConnection connection);
}
