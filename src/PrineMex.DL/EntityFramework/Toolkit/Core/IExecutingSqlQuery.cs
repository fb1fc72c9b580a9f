/*
 * Declares a single parameterless Execute operation for an executable SQL query.
 */
using System.Data.SqlClient;

namespace EntityFramework.Toolkit.Core
{
    interface IExecutingSqlQuery
    {
         void Execute();
    }
}
