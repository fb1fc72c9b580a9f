/*
 * Exception for trigger generation failures; its message names the table and it keeps the
 * underlying error as the inner exception.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain
{

    public class CreateTriggerException : Exception
    {
        public CreateTriggerException(string tableName, Exception innerException) : base($"There was a problem generating triggers for table : {tableName}{System.Environment.NewLine}", innerException)
        {

        }
    }
}
