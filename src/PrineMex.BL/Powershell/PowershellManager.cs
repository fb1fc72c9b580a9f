/*
 * Runs stored PowerShell definitions against one asset and saves what they return as result rows.
 * The public Process opens a database context and hands off to the private Process. That method
 * picks the asset's definitions, drops those scanned within the wait time, and prepares one shell
 * session with target name variables and execution policy. It then runs each definition, retrying
 * with the given credentials when a definition yields no rows. ProcessDefinition and ProcessResult
 * turn returned objects into PowershellResult rows and update the last-scan record, and AddErrors
 * replaces the asset's login and PowerShell errors with one summary. All steps for an asset share
 * one PowerShell instance, so most helpers clear its commands and error stream after each script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Management.Automation;
using System.Net;
using PrineMex.Domain;
using PrineMex.Domain.Powershell;
using PrineMex.IDL;
using PrineMex.IDL.Powershell;
using PrineMex.Utilities.BaseClasses;
using PrineMex.IBL.Powershell;
using PrineMex.Utilities;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using PrineMex.Utilities.Logging;
using System.IO;

namespace PrineMex.BL.Powershell
{
    /// <summary>
    /// Scans one asset per call. All repositories are resolved once in the constructor and reused
    /// for every asset processed by this instance.
    /// </summary>
    public class PowershellManager : IPowershellManager
    {
        #region MemberVariables
        private readonly IPowershellDefinitionRepository _powershellDefinitionRepository;
        private readonly IPowershellResultRepository _powershellResultRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetErrorRepository _assetErrorRepository;
        private readonly ISoftwareRepository _softwareRepository;
        private readonly IPowershellResultLastscanRepository _PowershellLastscanRepository;
        /// <summary>
        /// Minimum number of days between scans of the same definition on an asset; 0 turns the
        /// wait-time filter off.
        /// </summary>
        private readonly int _waitTimeDays;
        #endregion

        #region Constructors
        /// <summary>
        /// Repositories come from the shared RepositoryBuilder; only the wait time is supplied by
        /// the caller.
        /// </summary>
        public PowershellManager(int waitTimeDays)
        {
            _powershellDefinitionRepository = DL.RepositoryBuilder.GetRepository<IPowershellDefinitionRepository>();
            _powershellResultRepository = DL.RepositoryBuilder.GetRepository<IPowershellResultRepository>();
            _assetRepository = DL.RepositoryBuilder.GetRepository<IAssetRepository>();
            _assetErrorRepository = DL.RepositoryBuilder.GetRepository<IAssetErrorRepository>();
            _softwareRepository = DL.RepositoryBuilder.GetRepository<ISoftwareRepository>();
            _PowershellLastscanRepository = DL.RepositoryBuilder.GetRepository<IPowershellResultLastscanRepository>();
            _waitTimeDays = waitTimeDays;
        }
        #endregion

        #region Public
        /// <summary>
        /// When dbContext is null the ContextManager supplies its own context from the factory.
        /// Changes are saved once after the scan, on top of the saves made during processing.
        /// </summary>
        public void Process(string assetUnique, List<SystemCredential> credentials, IDateTimeService dateTimeService, IDbContext dbContext = null)
        {
            using (var contextmanager = new DL.Toolkit.ContextManager(new DL.Toolkit.DbContextFactory(), dbContext))
            {
                Process(assetUnique, credentials, contextmanager.Context, dateTimeService);
                // Runs only if the private Process returns without throwing; an exception leaves
                // these final changes unsaved.
                contextmanager.SaveChanges();
            }
        }
        #endregion

        #region Processing operations
        /// <summary>
        /// Does nothing unless the asset exists, has an IP address and has at least one validated
        /// software entry. Every outcome is reported through logging or asset errors, never through
        /// a return value.
        /// </summary>
        private void Process(string assetUnique, List<SystemCredential> credentials, IDbContext dbContext, IDateTimeService dateTimeService)
        {
            var asset = _assetRepository.GetAssetByAssetUnique(assetUnique, dbContext);
            if (asset != null && !string.IsNullOrEmpty(asset.IPAddress) && CheckForValidSoftware(asset.Id, dbContext))
            {
                Log(">>> Processing asset = {0}" + asset.AssetName, null, LogLevel.Debug);

                // Only File, Data and Source definitions for the asset's type are run; other
                // definition types are ignored here.
                var powershellDefinitions = _powershellDefinitionRepository
                                            .GetPowershellDefinitions((int)asset.Assettype, dbContext)
                                                .Where(p =>
                                                    p.PowershellDefinitionType == PowershellDefinitionType.File ||
                                                    p.PowershellDefinitionType == PowershellDefinitionType.Data ||
                                                    p.PowershellDefinitionType == PowershellDefinitionType.Source).ToList();

                // Loaded before any definition runs, so this list holds only the rows from earlier
                // scans; ProcessDefinition uses it to delete those old rows after adding new ones.
                var powershellResults = _powershellResultRepository.GetPowershellResultsByAssetId(asset.Id, dbContext);

                var powershellLastScans = _PowershellLastscanRepository.GetLastScansByAssetId(asset.Id, dbContext);

                if (powershellDefinitions.Count > 0)
                {
                    // Database time, not local time, is the reference point for the wait-time
                    // cutoff so that it matches the stored Lasttime values.
                    DateTime start = dateTimeService.GetDatabaseDateTime();

                    // Example with _waitTimeDays = 7: a definition whose last scan was 2 days
                    // before start is skipped, while one last scanned 9 days before start, or
                    // never scanned, is kept.
                    List<PowershellDefinition> filteredPowershellDefinitions =
                        _waitTimeDays == 0
                            ? powershellDefinitions
                            : powershellDefinitions.Where(p =>
                                !powershellLastScans.Any(l =>
                                    l.PowershellDefinitionId == p.PowershellDefinitionId &&
                                    l.Lasttime > start.AddDays(_waitTimeDays * -1))).ToList();

                    if (filteredPowershellDefinitions.Count > 0)
                    {
                        using (var shell = PowerShell.Create())
                        {
                            // Reverse DNS is tried only when no FQDN is stored. A lookup failure
                            // is swallowed, so the FQDN stays empty and the no-suffix branch below
                            // is taken.
                            if (string.IsNullOrEmpty(asset.FQDN))
                            {
                                try
                                {
                                    asset.FQDN = Dns.GetHostEntry(asset.IPAddress).HostName;
                                }
                                catch { }
                            }

                            shell.Runspace.SessionStateProxy.SetVariable("TargetFullyQualifiedDomainName", asset.FQDN);
                            // The name is split at the first dot only, so "host.corp.example"
                            // gives "host" and "corp.example"; a null FQDN gives an empty array.
                            var fqdnSplitted = asset.FQDN?.Split(new[] { '.' }, 2) ?? new string[0];
                            shell.Runspace.SessionStateProxy.SetVariable("TargetDomainName", fqdnSplitted.Length > 0 ? fqdnSplitted[0] : string.Empty);
                            shell.Runspace.SessionStateProxy.SetVariable("TargetDomainSuffix", fqdnSplitted.Length > 1 ? fqdnSplitted[1] : string.Empty);

                            // Without a suffix nothing is scanned and no asset error is written.
                            // The execution policy is also left as it was, because the shell was
                            // never changed.
                            if (fqdnSplitted.Length <= 1)
                            {
                                Log("!!! Tried to set hostname without suffix", null, LogLevel.Debug);
                            }
                            else
                            {
                                List<int> scannedIds = new List<int>();
                                var errors = new List<string>();

                                // Prepares the session (execution policy, ActiveDirectory module)
                                // once for all definitions. The errors it returns are reported
                                // only if no definition succeeds.
                                var failedEnablePowershell = GetResult(shell);

                                var failedLogins = new List<string>();

                                var errorsDuringScan = new List<string>();

                                // Remembers the last credential that made a definition return
                                // rows, so that the credential loop of later definitions can skip
                                // it.
                                SystemCredential correctCredential = null;

                                foreach (var definition in filteredPowershellDefinitions)
                                {
                                    var debugStart = dateTimeService.GetDatabaseDateTime();
                                    Log("!!! Checking for definition: " + definition.Name + " -------------------------", null, LogLevel.Debug);
                                    try
                                    {
                                        // Resolves the definition's content either to a script
                                        // file from the data folder or to the content itself used
                                        // as script text.
                                        var data = GetData(definition.Content);
                                        var result = ProcessDefinition(shell, definition, data, asset.Id, powershellResults,
                                            dateTimeService, debugStart, out errorsDuringScan, dbContext);

                                        // Each definition runs in the current session first, with
                                        // or without a credential that has worked, and only falls
                                        // back to the credential loop when it returns no rows.
                                        if (result)
                                        {
                                            scannedIds.Add(definition.PowershellDefinitionId);
                                        }
                                        else
                                        {
                                            foreach (var credential in credentials)
                                            {
                                                // Credentials are compared by username and password,
                                                // not by reference. This skips only the one that
                                                // already worked, which is still the one in the
                                                // session variables when that success was the last
                                                // credential set.
                                                if (correctCredential == null || correctCredential.Password != credential.Password || correctCredential.Username != credential.Username)
                                                {

                                                    // Credentials with an empty username or password are
                                                    // never tried.
                                                    if (!string.IsNullOrEmpty(credential.Username) && !string.IsNullOrEmpty(credential.Password))
                                                    {
                                                        Log($"!!! Trying for {credential.Name} -------------------------", null,
                                                            LogLevel.Debug);

                                                        // Sets TargetUserName and TargetPassword in the
                                                        // session before the definition is rerun. Any AD
                                                        // settings errors count as failed logins.
                                                        failedLogins.AddRange(GetResult(shell, credential.Username, credential.Password));
                                                        if (ProcessDefinition(shell, definition, data, asset.Id, powershellResults, dateTimeService,
                                                            debugStart, out errorsDuringScan, dbContext))
                                                        {
                                                            // The first credential that yields rows ends the
                                                            // loop for this definition; the remaining
                                                            // credentials are not tried.
                                                            correctCredential = credential;
                                                            scannedIds.Add(definition.PowershellDefinitionId);
                                                            break;
                                                        }

                                                        // Only errors from credential retries are collected
                                                        // here. The errors from the first attempt above are
                                                        // replaced when the next call fills errorsDuringScan
                                                        // again.
                                                        if (errorsDuringScan.Count > 0)
                                                        {
                                                            errors.AddRange(errorsDuringScan);
                                                        }

                                                        errorsDuringScan.Clear();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception pe)
                                    {
                                        // A throwing definition is only logged; it is not added to
                                        // scannedIds, so it counts as unscanned in the summary
                                        // below.
                                        Log("!!! " + pe.Message, null, LogLevel.Debug);
                                    }
                                }

                                // Persists the result rows and last-scan records added by
                                // ProcessDefinition before the asset errors are rewritten.
                                dbContext.SaveChanges();

                                // Deduplicated so that the same message from several definitions
                                // or credentials appears once in the stored error text.
                                failedLogins = failedLogins.Distinct().ToList();
                                errors = errors.Distinct().ToList();

                                if (errors.Count > 0)
                                {
                                    // Written before the summary below. AddErrors in the other
                                    // branches deletes the asset's login and PowerShell error
                                    // types again before adding its own error.
                                    AddErrors(asset.Id, credentials, AssetErrorType.AssetErrorPowershellFailed, errors);
                                }

                                // All definitions are fullfilled
                                if (scannedIds.Count == filteredPowershellDefinitions.Count)
                                {
                                    // Remove all error of asset error
                                    _assetErrorRepository.RemoveBy(a => a.AssetId == asset.Id && ((int)a.Errortype == (int)AssetErrorType.AssetErrorLogin || (int)a.Errortype == (int)AssetErrorType.AssetErrorPowershell), dbContext);
                                    // A full scan clears earlier login and PowerShell errors for
                                    // the asset; the PowershellFailed type is not part of this
                                    // removal.
                                    dbContext.SaveChanges();
                                }
                                else if (scannedIds.Count == 0)
                                {
                                    // Nothing succeeded, so the stored text combines the
                                    // session-preparation errors with the per-credential login
                                    // errors.
                                    AddErrors(asset.Id, credentials, AssetErrorType.AssetErrorLogin, failedEnablePowershell.Concat(failedLogins).ToList());
                                }
                                else
                                {
                                    // Partial success. Example: definitions A, B and C with A and
                                    // B scanned store "Incomplete scan" and "C" on separate lines.
                                    AddErrors(asset.Id, credentials, AssetErrorType.AssetErrorLogin, new List<string>()
                                    {
                                        "Incomplete scan",
                                    }.Concat(
                                        filteredPowershellDefinitions.Where(d => !scannedIds.Contains(d.PowershellDefinitionId))
                                        .Select(d => d.Name).ToList()
                                        ).ToList());
                                }

                                // Sets the execution policy back to Restricted at the end of every
                                // scan that reached the definition loop.
                                DisableEnableExecuteScripts(shell);
                            }
                        }
                    }
                    else
                    {
                        Log("!!! There are no powershell definitions in wait time", null, LogLevel.Debug);
                    }
                }
                else
                {
                    Log("!!! There are no powershell definitions", null, LogLevel.Debug);
                }

                Log("<<< Processing asset = {0}" + asset.AssetName + " -------------------------", null, LogLevel.Debug);
            }
        }

        /// <summary>
        /// Prepares the shared session for running scripts and returns the distinct error messages
        /// produced while doing so.
        /// </summary>
        private List<string> GetResult(PowerShell shell)
        {
            List<string> ret = new List<string>();
            var errors = new List<string>();

            // Only the first object returned by the list is read. Its member values are collected
            // as strings, and the scope names among them decide which Bypass calls below are
            // skipped.
            shell.AddScript("Get-ExecutionPolicy -List");
            var result = new List<PSObject>();
            try
            {
                result = shell.Invoke().ToList();
            }
            catch (Exception ex)
            {
                Log("!!! Exception in Get-ExecutionPolicy: ", ex, LogLevel.Debug);
            }

            // If the call failed or returned nothing, the list stays empty and Bypass is attempted
            // for all three scopes.
            if (result.Count > 0)
            {
                foreach (var member in result[0].Members)
                {
                    errors.Add(member.Value.ToString());
                }
            }

            // Clearing here keeps errors from Get-ExecutionPolicy out of the messages returned by
            // this method.
            shell.Streams.Error.Clear();
            shell.Commands.Clear();

            ExecuteScriptAndIgnoreErrors(shell, "Set-ExecutionPolicy -ExecutionPolicy Bypass -Scope Process");
            // Bypass is requested for LocalMachine only when "LocalMachine" is not among the first
            // object's values; CurrentUser below follows the same rule.
            if (!errors.Contains("LocalMachine"))
            {
                ExecuteScriptAndIgnoreErrors(shell, "Set-ExecutionPolicy -ExecutionPolicy Bypass -Scope LocalMachine");
            }

            if (!errors.Contains("CurrentUser"))
            {
                ExecuteScriptAndIgnoreErrors(shell, "Set-ExecutionPolicy -ExecutionPolicy Bypass -Scope CurrentUser");
            }

            ExecuteScriptAndIgnoreErrors(shell, "Import-module ActiveDirectory -ErrorAction SilentlyContinue");

            // ExecuteScriptAndIgnoreErrors does not clear the error stream, so this loop sees the
            // errors of every script run since the last clear. Two known messages are filtered out
            // of the result.
            foreach (var error in shell.Streams.Error)
            {
                if (error.ToString() != "A parameter cannot be found that matches parameter name 'ErrorAction'." && error.ToString() != "Cannot find drive. A drive with the name 'Env' does not exist.")
                {
                    Log("!!! Error in PreWork : " + error, null, LogLevel.Debug);
                    ret.Add(error.ToString());
                }
            }

            shell.Streams.Error.Clear();
            shell.Commands.Clear();

            return ret.Distinct().ToList();
        }

        /// <summary>
        /// Stores the credential in session variables for the definition scripts to read, then
        /// applies the AD server settings and returns any distinct errors as failed-login messages.
        /// </summary>
        private List<string> GetResult(PowerShell shell, string username, string password)
        {
            List<string> ret = new List<string>();

            shell.Runspace.SessionStateProxy.SetVariable("TargetUserName", username);

            shell.Runspace.SessionStateProxy.SetVariable("TargetPassword", password);

            ExecuteScriptAndIgnoreErrors(shell, "Set-ADServerSettings -ViewEntireForest $True -WarningAction SilentlyContinue");

            // Each error adds one entry, and each pass logs the full joined stream at Error level.
            foreach (var error in shell.Streams.Error)
            {
                Log("!!! Error setting ad server settings: " + String.Join(Environment.NewLine, shell.Streams.Error), null, LogLevel.Error);
                ret.Add(error.ToString());
            }

            shell.Streams.Error.Clear();
            shell.Commands.Clear();

            return ret.Distinct().ToList();
        }

        /// <summary>
        /// Called after all definitions; the script line gives no scope, so PowerShell's default
        /// scope applies.
        /// </summary>
        private void DisableEnableExecuteScripts(PowerShell shell)
        {
            ExecuteScriptAndIgnoreErrors(shell, "set-executionpolicy restricted");
        }

        /// <summary>
        /// Runs one script line on its own pipeline. Exceptions are logged and swallowed, and
        /// errors the script writes stay on shell.Streams.Error for the caller to read.
        /// </summary>
        private void ExecuteScriptAndIgnoreErrors(PowerShell shell, string scriptLine)
        {
            shell.AddScript(scriptLine);

            try
            {
                shell.Invoke();
            }
            catch (Exception ex)
            {
                Log("!!! Error in ExecuteScriptAndIgnoreErrors will executing line: " + scriptLine, ex, LogLevel.Debug);
            }
            // Without this, the next AddScript would be added to the same pipeline as this line.
            shell.Commands.Clear();
        }

        /// <summary>
        /// True only when the asset has at least one software entry and at least one of them is
        /// validated; a null or empty list gives false.
        /// </summary>
        private bool CheckForValidSoftware(int assetId, IDbContext dbContext)
        {
            bool ret = false;

            IList<Software> software = _softwareRepository.GetByAssetId(assetId, dbContext);

            if (software != null)
            {
                Log("!!! " + assetId.ToString() + "- Softwares : " + software.Count.ToString(), null, LogLevel.Debug);
                if (software.Count > 0)
                {
                    ret = software.Any(s => s.Validated);
                    Log("!!! " + assetId.ToString() + "- Softwares Validated: " + ret.ToString(), null, LogLevel.Debug);
                }
            }
            else
            {
                Log("!!! " + assetId.ToString() + "- NOT Softwares", null, LogLevel.Debug);
            }

            return ret;
        }

        /// <summary>
        /// Content containing a dot is treated as a file name under the application's _data_
        /// folder. Example: "query.ps1" is read from that folder when the file exists, while script
        /// text with a dot but no matching file is returned unchanged.
        /// </summary>
        private static string GetData(string content)
        {
            string ret = content;

            if (ret.Contains("."))
            {
                var path = AppDomain.CurrentDomain.BaseDirectory + @"\_data_\" + ret;

                if (File.Exists(path))
                {
                    ret = File.ReadAllText(path);
                }
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Folds all messages into one AssetError, one message per line, of the given type.
        /// </summary>
        private void AddErrors(int assetId, List<SystemCredential> credentials, AssetErrorType errorType, List<string> errors)
        {
            var error = new AssetError()
            {
                AssetId = assetId,
                Errortype = errorType,
                ErrorText = String.Join(Environment.NewLine, errors)
            };

            // Existing login, PowerShell and PowershellFailed errors of the asset are removed
            // first, so a new summary replaces them instead of piling up.
            _assetErrorRepository.RemoveBy(a => a.AssetId == assetId && ((int)a.Errortype == (int)AssetErrorType.AssetErrorLogin || (int)a.Errortype == (int)AssetErrorType.AssetErrorPowershell || (int)a.Errortype == (int)AssetErrorType.AssetErrorPowershellFailed));
            _assetErrorRepository.Add(error);
        }

        /// <summary>
        /// Turns returned objects into PowershellResult rows through the definition's column
        /// definitions. Rows are added to the context but not saved here.
        /// </summary>
        private void ProcessResult(int assetId, List<PSObject> currentResult, PowershellDefinition def, IDbContext dbContext)
        {
            // Each result object is one row: all its values get that row's index, counting from 1.
            var valueRowIndex = 0;
            foreach (var resultRow in currentResult)
            {
                valueRowIndex++;
                foreach (var powershellColumnDef in def.PowershellColumnDefinitions)
                {
                    // With a single column the whole object's string form is the value. Example:
                    // two returned strings give two rows with RowIndex 1 and 2.
                    if (def.PowershellColumnDefinitions.Count == 1)
                    {
                        var powershellResult = new PowershellResult
                        {
                            AssetId = assetId,
                            PowershellColumnDefinitionId = powershellColumnDef.PowershellColumnDefinitionId,
                            Value = resultRow.ToString(),
                            RowIndex = valueRowIndex
                        };

                        _powershellResultRepository.Add(powershellResult, dbContext);
                    }
                    else
                    {
                        // With several columns each value is looked up by a member name equal to
                        // the column name. A missing member adds no row for that column, and a
                        // null value is stored as null.
                        PSMemberInfo field = resultRow.Members.FirstOrDefault(f => f.Name == powershellColumnDef.Name);
                        if (field != null)
                        {
                            var powershellResult = new PowershellResult
                            {
                                AssetId = assetId,
                                PowershellColumnDefinitionId = powershellColumnDef.PowershellColumnDefinitionId,
                                Value = field.Value?.ToString(),
                                RowIndex = valueRowIndex
                            };

                            _powershellResultRepository.Add(powershellResult, dbContext);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Runs one definition script in the shared session and returns true only when it produced
        /// at least one object. Zero objects give false even without errors, which makes the caller
        /// retry with credentials.
        /// </summary>
        private bool ProcessDefinition(PowerShell shell, PowershellDefinition definition, string data, int sourceAssetId, List<Domain.Powershell.PowershellResult> powershellResults, IDateTimeService dateTimeService, DateTime start, out List<string> localErrors, IDbContext dbContext)
        {
            localErrors = new List<string>();

            // Newlines around the content keep a script without a trailing newline apart from
            // anything else on the same pipeline.
            shell.AddScript(System.Environment.NewLine + data + System.Environment.NewLine);
            var result = new List<PSObject>();

            try
            {
                // If Invoke throws, the exception is logged and result stays an empty list, so the
                // method returns false.
                result = shell.Invoke().ToList();
            }
            catch (Exception ex)
            {
                Log("!!! Error in ExecuteScriptAndIgnoreErrors will executing line: " + ex.Message, null, LogLevel.Debug);
            }

            Log("!!! Result Count: " + result.Count.ToString(), null, LogLevel.Debug);

            if (shell.Streams.Error.Count > 0)
            {
                Log("!!! Error Count: " + shell.Streams.Error.Count.ToString(), null, LogLevel.Debug);
                // Distinct removes duplicate error records before they are logged and returned
                // through localErrors.
                foreach (var error in shell.Streams.Error.Distinct())
                {
                    Log("!!! Error : " + error, null, LogLevel.Debug);
                    localErrors.Add(error.ToString());
                }
            }

            if (result != null)
            {
                Log("!!! Result Count: " + result.Count.ToString(), null, LogLevel.Debug);
                if (result.Count > 0)
                {
                    // New rows are added before the old ones are removed, so if adding fails
                    // nothing of the previous scan has been deleted yet.
                    ProcessResult(sourceAssetId, result, definition, dbContext);

                    // ToArray takes a snapshot of the earlier rows for this definition before
                    // deleting them one by one with a save after each.
                    foreach (var item in powershellResults.Where(m => m.PowershellDefinitionId == definition.PowershellDefinitionId).ToArray())
                    {
                        _powershellResultRepository.RemoveAndSave(item, dbContext);
                    }

                    // Stores the duration in milliseconds since start. The caller passes the time
                    // taken before the first attempt, so credential retries are included.
                    _PowershellLastscanRepository.Replace(sourceAssetId, definition.PowershellDefinitionId, (dateTimeService.GetDatabaseDateTime() - start).TotalMilliseconds, dbContext);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every message of this class goes to the BL_PowershellManager log section; ex may be
        /// null.
        /// </summary>
        private static void Log(string message, Exception ex, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.BL_PowershellManager, logLevel, ex, message);
        }
    }
}
