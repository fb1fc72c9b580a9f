/*
 * Declares a begin-then-poll contract: Begin returns a result that is checked, read and completed
 * separately.
 */
using System.Data.SqlClient;

namespace EntityFramework.Toolkit.Core
{
    interface IExecutingSql
    {
        IExecutingSqlResult Begin();
    }

    interface IExecutingSqlResult
    {
        bool IsCompleted();
        object GetResult();
        void Complete();

    }
}
