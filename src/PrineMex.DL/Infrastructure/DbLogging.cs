/*
 * Records scanning and asset errors in the database without letting a logging failure reach the
 * caller. LogToDB opens its own connection and inserts a row into TscanningErrorsService.
 * LogAssetError runs sl_logAssetError on the caller's connection. Both report their own exceptions
 * to the application log, but LogToDB creates and opens its connection outside its try block.
 */
using System;
using System.Data;
using System.Data.Common;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;

namespace PrineMex.DL.Infrastructure;

public static class DbLogging
{
    /// <summary>
    /// Works on a fresh connection from DB.Instance rather than a caller's, so errors raised by
    /// NewDbConnection or OpenConn are not caught here.
    /// </summary>
    public static void LogToDB(ScanningErrorType errorType, string message, string scanServer)
    {
        using (var cmd = DB.Instance.NewDbCommand())
        {
            using (var conn =
                   DB.Instance.NewDbConnection(19, "db.logging.logtodb", "db.logging.logtodb"))
            {
                DB.Instance.OpenConn(conn);
                try
                {
                    cmd.CommandText = @"
						INSERT INTO TscanningErrorsService (errorType, message, scanServer) 
						VALUES (@errorType, @message, @scanServer);";
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = (DbConnection)conn;

                    DB.Instance.AddParameterWithValue(cmd, "errorType", errorType);
                    DB.Instance.AddParameterWithValue(cmd, "message", message);
                    DB.Instance.AddParameterWithValue(cmd, "scanServer", scanServer);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logging.DBG(ex, "db.logging.logtodb");
                }

                // Sits after the catch, so the connection is closed whether the insert succeeded
                // or failed. The using blocks then dispose the connection and the command.
                DB.Instance.CloseConn(conn);
            }
        }
    }

    /// <summary>
    /// Log an error which occurs while scanning an asset
    /// </summary>
    /// <param name="errorType">The type of error</param>
    /// <param name="assetId">The id of the asset</param>
    /// <param name="errorText">The error message</param>
    /// <param name="logSqlCon">SQL connection</param>
    public static void LogAssetError(AssetErrorType errorType, int assetId, string errorText, IDbConnection logSqlCon,
        string CFGname = null)
    {
        // Add to database (LogAssetError sp)
        try
        {
            DB.Instance.ExecuteNonQuery(logSqlCon,
                @"sl_logAssetError",
                DB.Instance.NewDBParameter("@assetId", assetId),
                DB.Instance.NewDBParameter("@errorText", errorText),
                DB.Instance.NewDBParameter("@errorType", (int)errorType),
                DB.Instance.NewDBParameter("@configName", CFGname)
            );
        }
        catch (Exception ex)
        {
            // The failure is logged with all three arguments and is not rethrown, so it never
            // reaches the caller.
            Logging.Error(
                string.Format("Unable to LogAssetError(errorText: {0}, errorType: {1}, assetId: {2})", errorText,
                    errorType, assetId), ex);
        }
    }
}
