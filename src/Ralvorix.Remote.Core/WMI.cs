/*
 * Collects Windows inventory data through WMI queries and renders each result set as an XML-like
 * text fragment whose lines are joined with MyStrings.VbCrLf. Each public builder opens its own
 * searchers and converts rows to strings or dictionaries: SQL Server instances and databases,
 * share ACLs, USB devices, local group membership, and a generic query dumper. Each then wraps its
 * rows in a section tag. The helper methods parse WMI datetime strings, object paths, version
 * strings and arrays for those builders. No state is shared between calls, and most failures are
 * swallowed or logged per row, so most builders return whatever rows succeeded inside their
 * section tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// Holds no fields; each method builds its own ManagementScope and searcher per call, so calls
    /// are independent of one another and of call order.
    /// </summary>
    internal static class WMI
    {
        /// <summary>
        /// Flattens a WMI result set into one dictionary per object, keyed by WMI property name.
        /// Arrays become joined strings via ConvertArray, and any property whose name contains
        /// "date" in any case is parsed with WMIDateToDate into a DateTime. Strings pass through
        /// Trimm, and other values are stored as they are, nulls included. An exception on any
        /// property drops that whole object but keeps the rest; an exception while iterating the
        /// collection returns the objects gathered so far.
        /// </summary>
        private static IEnumerable<Dictionary<string, object>> mocToDict(
            ManagementObjectCollection moc)
        {
            var discoveredInstances = new List<Dictionary<string, object>>();

            try
            {
                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        var instance = new Dictionary<string, object>();
                        foreach (PropertyData p in mo.Properties)
                        {
                            // The array test runs before the name test, so an array-valued
                            // property with "date" in its name is joined as text rather than
                            // parsed as a date.
                            if (mo[p.Name] is Array)
                            {
                                instance.Add(p.Name, ((Array)mo[p.Name]).ConvertArray().Trimm());


                            }
                            else if (p.Name.ToLower().IndexOf("date") != -1)
                            {
                                // A null value here makes ToString throw, and the per-object catch
                                // then leaves this whole object out of the result.
                                instance.Add(p.Name, WMIDateToDate(mo[p.Name].ToString()));
                            }
                            else if (mo[p.Name] is String)
                            {
                                instance.Add(p.Name, ((string)mo[p.Name]).Trimm());
                            }
                            else
                            {
                                instance.Add(p.Name, mo[p.Name]);
                            }
                        }
                        // The object is disposed once its properties have been read into the
                        // dictionary, before the next one is enumerated.
                        mo.Dispose();
                        discoveredInstances.Add(instance);
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                return discoveredInstances;

            }
            return discoveredInstances;

        }

        /// <summary>
        /// Maps a SQL Server version string to a release name by its prefix, returning null for
        /// anything unmatched so the caller can substitute its own fallback. Order matters: "10.5"
        /// is tested before "10.", so a version starting "10.50" yields "SQL Server 2008 R2" rather
        /// than 2008. Majors above 13, and 6.x versions other than 6.5, fall through to null.
        /// </summary>
        public static string sqlServerVersion(string version) {
            version = version.Trimm();
            if (version.StartsWith("13."))
                return "SQL Server 2016";
            if (version.StartsWith("12."))
                return "SQL Server 2014";
            if (version.StartsWith("11."))
                return "SQL Server 2012";
            if (version.StartsWith("10.5"))
                return "SQL Server 2008 R2";
            if (version.StartsWith("10."))
                return "SQL Server 2008";
            if (version.StartsWith("9."))
                return "SQL Server 2005";
            if (version.StartsWith("8."))
                return "SQL Server 2000";
            if (version.StartsWith("7."))
                return "SQL Server 7";
            if (version.StartsWith("6.5"))
                return "SQL Server 6.5";
            return null;
        }

        /// <summary>
        /// Builds the &lt;SQLSERVER&gt; section from two WMI sources. The first pass walks the
        /// child namespaces of root\microsoft\sqlserver, reads each engine service's advanced
        /// properties and its per-database performance counters. The second pass reads
        /// MSSQL_SQLServer and MSSQL_Database from root\microsoftsqlserver. Both passes fill the
        /// same servers and databases lists, which are then rendered as &lt;SERVER&gt; elements
        /// with their matching &lt;DATABASE&gt; children. Errors in either pass are swallowed per
        /// item; an exception outside them is logged, and the text built so far is returned with
        /// the closing tag.
        /// </summary>
        public static string GetSQLServerDatabases()
        {
            string ret = "<SQLSERVER>" + MyStrings.VbCrLf();
            ManagementObjectCollection colInstances = null;
            var wmiInaccessible = false;
            try
            {
                try
                {
                    // Lists the child namespaces of root\microsoft\sqlserver apart from
                    // ServerEvents and ReportServer; each remaining namespace is searched for
                    // services below.
                    var scope = new ManagementScope("root\\microsoft\\sqlserver");
                    colInstances = getObjectCollection(
                        "select name from __NAMESPACE where Name != \"ServerEvents\" and Name != \"ReportServer\"",
                        scope);
                }
                catch (Exception ex)
                {
                    // If the namespace is absent or the query fails, the first pass is skipped
                    // entirely and only the second pass can supply servers.
                    wmiInaccessible = true;

                }

                // Holds the service names already fully processed, so the same service listed
                // under several namespaces is read only once.
                var ars = new ArrayList();
                var servers = new List<Dictionary<string, object>>();
                var databases = new List<Dictionary<string, object>>();
                Dictionary<string, object> instanceServer = null;
                ManagementObjectCollection colProperties = null;
                ManagementObjectCollection colDatabases = null;
                ManagementObjectCollection colSQLServers = null;

                if (!wmiInaccessible)
                {
                    foreach (ManagementObject instance in colInstances)
                    {
                        colProperties = null;
                        try
                        {
                            // Scopes the service queries to this child namespace; a namespace
                            // named X gives root\microsoft\sqlserver\X.
                            var properstring = "root\\microsoft\\sqlserver\\" + instance["Name"];
                            var scope = new ManagementScope(properstring);
                            colProperties = getObjectCollection(
                                "select servicename from SqlService where sqlservicetype = 1", scope);
                            foreach (ManagementObject promObj in colProperties)
                            {
                                var serviceName = promObj["servicename"].ToString();
                                // A name is added to ars only after its properties and databases
                                // were read without error, so a service that failed in one
                                // namespace is tried again if another namespace lists it.
                                if (!ars.Contains(serviceName))
                                {
                                    colSQLServers = null;
                                    colDatabases = null;
                                    try
                                    {
                                        colSQLServers = getObjectCollection(
                                            "select * from SqlServiceAdvancedProperty where servicename = \"" +
                                            serviceName + "\"", scope);

                                        instanceServer = new Dictionary<string, object>();
                                        instanceServer["serviceName"] = promObj["servicename"].ToString();
                                        foreach (ManagementObject sqlObj in colSQLServers)
                                        {
                                            string value;
                                            // A propertyValueType of 0 selects the string column
                                            // and any other value selects the numeric column.
                                            // Property names are lowercased as keys, so later
                                            // lookups such as "version", "datapath" and "splevel"
                                            // use lowercase.
                                            if (int.Parse(sqlObj["propertyValueType"].ToString()) == 0)
                                            {
                                                value = sqlObj["propertystrvalue"].ToString();
                                            }
                                            else
                                            {
                                                value = sqlObj["propertynumvalue"].ToString();
                                            }
                                            instanceServer[sqlObj["propertyname"].ToString().ToLower()] =
                                                value;
                                        }
                                        // If no advanced property named version came back, the
                                        // indexer throws KeyNotFoundException. The catch below
                                        // then skips this service, which is neither added to
                                        // servers nor recorded in ars.
                                        instanceServer["displayVersion"] =
                                            (sqlServerVersion(instanceServer["version"].ToString()) ??
                                             "SQL Server (Unknown version)");
                                        // The server is recorded before the database counters are
                                        // queried, so a failure in that query keeps the server
                                        // with no databases but leaves its name out of ars.
                                        servers.Add(instanceServer);
                                        String dbpath;
                                        // Builds the performance-counter class name from the
                                        // service name. A named instance such as MSSQL$SQLEXPRESS
                                        // has its $ removed on both sides, giving
                                        // Win32_PerfRawData_MSSQLSQLEXPRESS_MSSQLSQLEXPRESSDatabases.
                                        if (promObj["servicename"].ToString().Contains("$"))
                                        {
                                            dbpath = "Win32_PerfRawData_" +
                                                     promObj["servicename"].ToString().Replace("$", "") +
                                                     "_" +
                                                     promObj["servicename"].ToString().Replace("$", "") +
                                                     "Databases";
                                        }
                                        else
                                        {

                                            // Without a $, only the first "MS" is removed for the
                                            // second part, so MSSQLSERVER gives
                                            // Win32_PerfRawData_MSSQLSERVER_SQLSERVERDatabases.
                                            dbpath = "Win32_PerfRawData_" + promObj["servicename"] + "_" +
                                                     ReplaceFirst(promObj["servicename"].ToString(), "MS", "") +
                                                     "Databases";
                                        }

                                        // The counters are read from root\cimv2 rather than the
                                        // SQL namespace, and the _Total row is excluded so only
                                        // individual databases are listed.
                                        colDatabases = getObjectCollection(
                                            "select dataFilesSizeKb, logFilesSizeKb, logFilesUsedSizeKb, Name from " + dbpath +" where name != \"_Total\"",
                                            new ManagementScope("root\\cimv2"));

                                        foreach (Dictionary<string, object> dbObj in
                                            mocToDict(colDatabases))
                                        {
                                            // Tags each database with its owning service so the
                                            // renderer can nest it under the matching server.
                                            dbObj["serviceName"] = serviceName;
                                            databases.Add(dbObj);
                                        }

                                        ars.Add(serviceName);
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    finally
                                    {
                                        if (colSQLServers != null) colSQLServers.Dispose();
                                        if (colDatabases != null) colDatabases.Dispose();
                                    }
                                }
                                // Each service row is disposed after use, whether or not it was
                                // processed, including names already in ars.
                                promObj.Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        finally
                        {
                            if (colProperties != null)
                                colProperties.Dispose();
                        }
                        // The namespace object is disposed after all its services are handled; the
                        // collection holding it is disposed in the outer finally.
                        instance.Dispose();
                    }
                }

                //GET SQL from the newer versions (2012+)
                try
                {
                    // Servers found in this pass are appended without comparison to those from the
                    // first pass.
                    var scope= new ManagementScope("root\\microsoftsqlserver");

                    foreach (ManagementBaseObject promObj in
                        getObjectCollection("select Name, VersionString from MSSQL_SQLServer", scope))
                    {
                        try
                        {
                            var server = new Dictionary<string, object>();
                            server["serviceName"] = promObj["Name"].ToString();
                            // VersionString spans several lines. The first line is split on '-':
                            // part 0 becomes displayVersion, and part 1, cut at any '(', becomes
                            // version. For example, "Name - 1.2.3 (X64)" gives "Name" and "1.2.3".
                            // A first line without '-' throws on index 1, and the server is
                            // skipped.
                            var tmpVersionString = promObj["VersionString"].ToString().Split('\n');
                            var splittedVersionString = tmpVersionString[0].Split('-');

                            server["displayVersion"] = splittedVersionString[0].Trimm();
                            server["version"] = splittedVersionString[1].Contains("(") ? splittedVersionString[1].Remove(splittedVersionString[1].IndexOf('(')).Trimm() : splittedVersionString[1].Trimm();
                            int spLevel;
                            // The fourth line is expected to contain "Service Pack N)". The 12
                            // skipped characters are the length of "Service Pack", so " 1)" is cut
                            // at ')' and parsed as 1. A missing line, a missing phrase or
                            // unparsable digits all end in the catch and leave spLevel at 0.
                            try
                            {
                                var spstring = tmpVersionString[3];
                                var substr = spstring.Substring(spstring.IndexOf("Service Pack") + 12);
                                spLevel = int.Parse(substr.Remove(substr.IndexOf(')')).Trimm());
                            }
                            catch
                            {
                                spLevel = 0;
                            }
                            server["splevel"] = spLevel;
                            // skuname is the fourth line up to its first '('; for example,
                            // "Standard Edition (64-bit) on ..." gives "Standard Edition". A
                            // missing fourth line or '(' throws here, and the catch below skips
                            // the server.
                            server["skuname"] = tmpVersionString[3].Remove(tmpVersionString[3].IndexOf('(')).Trimm();
                            servers.Add(server);
                        }
                        catch
                        {
                        }
                    }
                    // Database rows come from MSSQL_Database in the same scope, and each row's
                    // SQLServerName links it to a server's serviceName.
                    foreach (ManagementBaseObject promObj in
                        getObjectCollection("select Name, SQLServerName, Size from MSSQL_Database", scope))
                    {
                        try
                        {
                            var database = new Dictionary<string, object>();
                            database["Name"] = promObj["name"];
                            database["serviceName"] = promObj["SQLServerName"];
                            try
                            {
                                // Size is multiplied by 1024 into the key the renderer reads as
                                // dataFilesSizeKb, so a Size of 50 becomes 51200. A non-integer
                                // Size leaves the key unset, which renders as an empty value.
                                database["DataFilesSizeKB"] =
                                    (int.Parse(promObj["Size"].ToString()) * 1024);
                            }
                            catch
                            {
                            }
                            databases.Add(database);
                            }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                //Convert the created collections of DBs and servers to xml
                foreach (var server in servers)
                {
                    ret = ret+"<SERVER>" + MyStrings.VbCrLf();
                    // Optional properties go through DictValue, so a missing key renders as an
                    // empty value. Version, displayVersion and serviceName are indexed directly
                    // because both passes set them on every server they add.
                    ret = ret+"<dataPath value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "datapath"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<fileVersion value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "fileversion"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<installPath value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "installpath"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<isWow64 value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "iswow64"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<language value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "language"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<skuName value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "skuname"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<spLevel value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(server, "splevel"))) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<version value=\"" + MyStrings.XMLEncode(MyStrings.Trim((string)server["version"])) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<displayVersion value=\"" + MyStrings.XMLEncode(MyStrings.Trim((string)server["displayVersion"])) + "\"/>" + MyStrings.VbCrLf();
                    ret = ret+"<serviceName value=\"" + MyStrings.XMLEncode(MyStrings.Trim((string)server["serviceName"])) + "\"/>" + MyStrings.VbCrLf();
                    // Every database whose serviceName matches this server's, ignoring case, is
                    // nested inside it. Databases with no matching server are not written, and the
                    // full database list is scanned once per server.
                    foreach (var database in databases)
                    {
                        if (server["serviceName"].ToString().ToLowerInvariant() ==
                            database["serviceName"].ToString().ToLowerInvariant())
                        {
                            ret= ret+"<DATABASE>" + MyStrings.VbCrLf();
                            // DictValue looks up these exact spellings, and the dictionary uses
                            // default, case-sensitive string comparison, so a key stored with
                            // different casing renders empty.
                            ret= ret+"<dataFilesSizeKb value=\"" +
                                 MyStrings.XMLEncode(DictValue(database, "DataFilesSizeKB")) + "\"/>" +
                                 MyStrings.VbCrLf();
                            ret= ret+"<logFilesSizeKb value=\"" +
                                 MyStrings.XMLEncode(DictValue(database, "LogFilesSizeKB")) + "\"/>" +
                                 MyStrings.VbCrLf();
                            ret= ret+"<logFilesUsedSizeKb value=\"" +
                                 MyStrings.XMLEncode(DictValue(database, "LogFilesUsedSizeKB")) + "\"/>" +
                                 MyStrings.VbCrLf();
                            ret= ret+"<name value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DictValue(database, "Name"))) + "\"/>" +
                                 MyStrings.VbCrLf();
                            ret= ret+"</DATABASE>" + MyStrings.VbCrLf();
                        }
                    }
                    ret = ret + "</SERVER>" + MyStrings.VbCrLf();

                }
            }
            catch (Exception err)
            {
                // Errors that escape the per-item handlers, such as during rendering, are logged,
                // and the partial text is still closed and returned.
                Logging.Log(err);
            }
            finally
            {
                if (colInstances != null) colInstances.Dispose();
            }
            return ret + "</SQLSERVER>" + MyStrings.VbCrLf();
        }

        /// <summary>
        /// Runs a WQL query in the given scope and returns the collection, which the caller then
        /// owns and disposes. With Rewindable set to false, the collection can be enumerated only
        /// once, so each result is consumed by a single foreach. The query timeout is 15 minutes.
        /// </summary>
        public static ManagementObjectCollection getObjectCollection(string querystr, ManagementScope scope)
        {
            ManagementObjectSearcher srch = null;
            ManagementObjectCollection ocol = null;
            using (srch = new ManagementObjectSearcher(scope, new ObjectQuery(querystr)))
            {
                srch.Options.ReturnImmediately = true;
                srch.Options.Rewindable = false;
                srch.Options.Timeout = new TimeSpan(0, 15, 0);
                ocol = srch.Get();
            }
            return ocol;
        }

        /// <summary>
        /// Replaces only the first ordinal occurrence of search; for example, ("MSSQLSERVER", "MS",
        /// "") gives "SQLSERVER". If search is absent, the text is returned unchanged.
        /// </summary>
        static string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// Returns the value's string form, or an empty string when the key is missing or maps to
        /// null, so optional dictionary fields can be rendered without separate checks.
        /// </summary>
        private static string DictValue(Dictionary<string, object> dict, string key)
        {
            object value;
            return dict.TryGetValue(key, out value) && value != null ? value.ToString() : "";
        }



        /// <summary>
        /// Builds the &lt;SHAREPERMISSIONS&gt; section. For each share security setting, it invokes
        /// GetSecurityDescriptor and writes one &lt;PERMISSIONS&gt; element per DACL entry. Each
        /// element holds the share name, the trustee, three access flags taken from the mask, and
        /// the entry's AceType. Per-share and per-entry errors are swallowed, but there is no catch
        /// around the search itself, so an exception from the query reaches the caller.
        /// </summary>
        public static string GetSharePermissions()
        {
            string wmiinfo = "<SHAREPERMISSIONS>" + MyStrings.VbCrLf();
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * FROM Win32_LogicalShareSecuritySetting"))
            {
                ManagementScope Cimv2path = new ManagementScope("root\\cimv2");
                searcher.Options.ReturnImmediately = true;
                searcher.Options.Rewindable = false;
                searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                // The scope is assigned after construction, so the query runs against root\cimv2
                // on the local machine.
                searcher.Scope = Cimv2path;
                foreach (ManagementObject share in searcher.Get())
                {
                    try
                    {
                        InvokeMethodOptions methodOptions = new InvokeMethodOptions();
                        // The method is invoked with no input parameters; the result's Descriptor
                        // holds the security descriptor whose DACL is an array of ACE objects. A
                        // missing result, descriptor or DACL yields no entries for that share.
                        ManagementBaseObject outResolve = share.InvokeMethod(
                                      "GetSecurityDescriptor", null, methodOptions);

                        if (outResolve != null)
                        {
                            ManagementBaseObject descriptor = outResolve["Descriptor"] as ManagementBaseObject;
                            if (descriptor != null)
                            {
                                ManagementBaseObject[] dacl = descriptor["DACL"] as ManagementBaseObject[];
                                if (dacl != null)
                                {
                                    foreach (ManagementBaseObject acl in dacl)
                                    {
                                        try
                                        {
                                            var trustee = acl["Trustee"] as ManagementBaseObject;
                                            // AccessMask is parsed before the element is opened,
                                            // so an unparsable mask skips this entry without
                                            // writing a partial element.
                                            var mask = int.Parse(acl["AccessMask"].ToString());
                                            // Bits 0, 1 and 18 are tested, each flag needing its
                                            // single bit set. A mask of 3 gives readAccess 1,
                                            // writeAccess 1 and fullAccess 0, while a mask of
                                            // 262144 gives only fullAccess 1.
                                            int Read = (int)Math.Pow(2, 0);
                                            int Write = (int)Math.Pow(2, 1);
                                            int FullAccess = (int)Math.Pow(2, 18);
                                            wmiinfo = wmiinfo+ "<PERMISSIONS>" + MyStrings.VbCrLf();
                                            wmiinfo = wmiinfo+ "<Name value=\"" + MyStrings.XMLEncode(MyStrings.Trim((string)share["Name"])) + "\"/>" + MyStrings.VbCrLf();
                                            // Failures inside this block are logged, but the
                                            // element is still closed below, so the output can
                                            // hold a <PERMISSIONS> element with only a Name.
                                            try
                                            {

                                                var res = "unknown";
                                                if (trustee != null)
                                                {
                                                    // The trustee is written as Domain\Name when a
                                                    // domain is present, otherwise as the bare name. It
                                                    // is written as "unknown" when there is no trustee
                                                    // or no name.
                                                    if (!string.IsNullOrEmpty((String)trustee["Domain"]))
                                                    {
                                                        res = trustee["Domain"] + "\\" + trustee["Name"];
                                                    }
                                                    else
                                                    {
                                                        res = trustee["Name"] != null ? (String)trustee["Name"] : "unknown";
                                                    }

                                                }
                                                wmiinfo = wmiinfo + "<trustee value=\"" + MyStrings.XMLEncode(MyStrings.Trim(res)) + "\"/>" + MyStrings.VbCrLf();
                                                wmiinfo = wmiinfo + "<readAccess value=\"" + MyStrings.XMLEncode( BoolToOneZero((mask & Read) == Read))+ "\"/>" + MyStrings.VbCrLf();
                                                wmiinfo = wmiinfo + "<writeAccess value=\"" + MyStrings.XMLEncode( BoolToOneZero((mask & Write) == Write)) + "\"/>" + MyStrings.VbCrLf();
                                                wmiinfo = wmiinfo + "<fullAccess value=\"" + MyStrings.XMLEncode( BoolToOneZero((mask & FullAccess) == FullAccess)) + "\"/>" + MyStrings.VbCrLf();
                                                // AceType is written as its raw value rather than
                                                // converted to 1 or 0.
                                                wmiinfo = wmiinfo+ "<denyAccess value=\"" + MyStrings.XMLEncode(acl["AceType"].ToString()) + "\"/>" + MyStrings.VbCrLf();
                                            }
                                            catch (Exception err)
                                            {
                                                Logging.Log(err);
                                            }
                                            wmiinfo = wmiinfo+ "</PERMISSIONS>" + MyStrings.VbCrLf();
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e) { }
                }
            }
            return wmiinfo + "</SHAREPERMISSIONS>" + MyStrings.VbCrLf();
        }


        /// <summary>
        /// Builds the &lt;USBDEVICES&gt; section by joining two result sets in memory. One set
        /// holds the Dependent references from Win32_USBControllerDevice, and the other holds the
        /// Name, Manufacturer and DeviceID of every Win32_PnPEntity. Each dependent whose extracted
        /// device ID equals a PnP DeviceID, ignoring case, emits one numbered &lt;lN&gt; element
        /// listing that entity's properties. The join is a nested loop over both lists, and any
        /// exception is logged before the text built so far is returned.
        /// </summary>
        public static string GetUSBDevices()
        {
            var deps = new List<Dictionary<string, object>>();
            var devs = new List<Dictionary<string, object>>();
            // Numbering starts at 1 and continues across all matches, so the element tags run
            // <l1>, <l2> and so on.
            var id = 1;
            var wmiinfo = "<USBDEVICES>" + MyStrings.VbCrLf();
            try
            {

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select dependent From Win32_USBControllerDevice"))
                {
                    ManagementScope Cimv2path = new ManagementScope("root\\cimv2");
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = Cimv2path;
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        var oneDevice = new Dictionary<string, object>();
                        foreach (PropertyData p in mo.Properties)
                        {
                            // Values are stored as they are, nulls included; the lookups below use
                            // the exact keys "Dependent" and "DeviceID".
                            oneDevice.Add(p.Name, p.Value);
                        }
                        deps.Add(oneDevice);
                    }
                }
                using (var pnpSearcher = new ManagementObjectSearcher("Select Name, Manufacturer, DeviceID  From Win32_PnPEntity"))
                {
                    ManagementScope Cimv2path = new ManagementScope("root\\cimv2");
                    pnpSearcher.Options.ReturnImmediately = true;
                    pnpSearcher.Options.Rewindable = false;
                    pnpSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    pnpSearcher.Scope = Cimv2path;
                    foreach (ManagementObject mo in pnpSearcher.Get())
                    {
                        var oneDevice = new Dictionary<string, object>();
                        foreach (PropertyData p in mo.Properties)
                        {
                            oneDevice.Add(p.Name, p.Value);
                        }
                        devs.Add(oneDevice);
                    }
                }
              
                foreach(var dep in deps)
                {
                    object depvalue;
                    dep.TryGetValue("Dependent", out depvalue);
                    if (depvalue != null)
                    {
                        // Dependent is an object path ending in DeviceID="USB\\A\\B". The text
                        // after the first '=' has its quotes removed and doubled backslashes
                        // collapsed, giving USB\A\B to compare with DeviceID. Only the part
                        // between the first and second '=' is kept, and a path with no '=' leaves
                        // depend empty.
                        var depstr = depvalue.ToString().Split('=');
                        var depend = string.Empty;
                        if (depstr.Count() > 1)
                            depend = depstr[1].Replace("\"", "").Replace("\\\\", "\\");
                        foreach(var dev in devs)
                        {
                            object deviceId;
                            dev.TryGetValue("DeviceID", out deviceId);
                            if (deviceId != null ){
                                // A PnP entity that matches several dependents is written once per
                                // match.
                                if(depend.ToUpper()==deviceId.ToString().ToUpper()) {
                                wmiinfo = wmiinfo + "<l"+id+">" + MyStrings.VbCrLf();
                                foreach(var devAttr in dev)
                                {
                                            // For DeviceID only, a value with more than two
                                            // backslash-separated parts is written as its third
                                            // part, so USB\A\B becomes B. Shorter IDs and all
                                            // other properties are written in full after Trimm,
                                            // with null written as an empty value.
                                            var firstSplit = devAttr.Key == "DeviceID" && devAttr.Value != null
                                                ? devAttr.Value.ToString().Split('\\')
                                                : null;
                                            if (firstSplit != null && firstSplit.Count() > 2)
                                            {
                                                wmiinfo = wmiinfo + "<" + devAttr.Key + " value=\"" + MyStrings.XMLEncode(firstSplit[2].Trimm()) + "\"/>" + MyStrings.VbCrLf();
                                            }
                                            else
                                            {
                                                wmiinfo = wmiinfo + "<" + devAttr.Key + " value=\"" + MyStrings.XMLEncode(devAttr.Value == null ? "" : devAttr.Value.ToString().Trimm()) + "\"/>" + MyStrings.VbCrLf();
                                            }
                                }
                                wmiinfo = wmiinfo + "</l" + id + ">" + MyStrings.VbCrLf();
                                id++;
                            }
                        }
                    }
                }
                }

            }
            catch (Exception er)
            {
                Logging.Log(er);
            }
            return wmiinfo + "</USBDEVICES>" + MyStrings.VbCrLf();
        }

        /// <summary>
        /// Renders a flag as "1" or "0", the same form GetWMI uses for boolean properties.
        /// </summary>
        public static string BoolToOneZero(bool bl)
        {
            return bl ? "1" : "0";
        }

        /// <summary>
        /// Builds the &lt;USERSINGROUP&gt; section by listing groups and then querying
        /// Win32_GroupUser for each group's members. It writes one numbered &lt;lN&gt; element per
        /// membership, holding an admin flag, group name, member domain, member name and account
        /// type. On IsWin2000, groups are chosen by a domain equal to the computer name; otherwise
        /// they are chosen by LocalAccount. Errors are logged, and the text built so far is
        /// returned.
        /// </summary>
        public static string GetTheUsersAndGroups(IConfig Config)
        {
            int id = 1;
            var wmiinfo = "<USERSINGROUP>" + MyStrings.VbCrLf();
            try
            {
                string qstring;
                if (Config.IsWin2000)
                {
                    qstring = "SELECT name,SID from Win32_Group where domain = '" + Config.Computername + "'";
                }
                else
                {
                    qstring = "SELECT name,SID from Win32_Group where LocalAccount='true'";
                }
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(qstring))
                {
                    ManagementScope Cimv2path = new ManagementScope("root\\cimv2");
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = Cimv2path;
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        try
                        {
                            // Skipping here keeps the group name from closing the quoted
                            // Name='...' literal early, and such groups contribute no rows.
                            if (mo["Name"].ToString().Contains("'"))
                            {
                                continue;
                            }
                            //WMI SQL sure is odd, the querystring does not permit single quotes
                            using (
                                ManagementObjectSearcher memberSearcher =
                                    new ManagementObjectSearcher(
                                        "select * from win32_groupuser where groupcomponent=\"Win32_Group.Domain='" +
                                        Config.Computername + "',Name='" + mo["Name"] + "'\""))
                            {
                                memberSearcher.Options.ReturnImmediately = true;
                                memberSearcher.Options.Rewindable = false;
                                memberSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                                memberSearcher.Scope = Cimv2path;

                                foreach (ManagementObject memmo in memberSearcher.Get())
                                {

                                    wmiinfo = wmiinfo+"<l" + id + ">" + MyStrings.VbCrLf();
                                    // The flag comes from the group's SID, not the member's. A
                                    // group SID ending in "-544" marks every member row of that
                                    // group as Admingroup 1, with MyStrings.Right supplying the
                                    // last four characters.
                                    if (MyStrings.Right(mo["SID"].ToString(), 4) == "-544")
                                    {
                                        wmiinfo += "<Admingroup value=\"1\"/>" + MyStrings.VbCrLf();
                                    }
                                    else
                                    {
                                        wmiinfo += "<Admingroup value=\"0\"/>" + MyStrings.VbCrLf();
                                    }
                                    // GroupComponent and PartComponent are WMI object paths, and
                                    // the helpers below cut the group name, member domain, member
                                    // name and account type out of them.
                                    wmiinfo += "<Groupname value=\"" + MyStrings.XMLEncode(GetGroupname(memmo["Groupcomponent"].ToString())) + "\"/>" + MyStrings.VbCrLf();
                                    wmiinfo += "<Domainname value=\"" + MyStrings.XMLEncode(GetDomainname(memmo["Partcomponent"].ToString())) + "\"/>" + MyStrings.VbCrLf();
                                    wmiinfo += "<Username value=\"" + MyStrings.XMLEncode(GetUsername(memmo["Partcomponent"].ToString())) + "\"/>" + MyStrings.VbCrLf();
                                    wmiinfo += "<Accounttype value=\"" + MyStrings.XMLEncode(GetAccounttype(memmo["Partcomponent"].ToString())) + "\"/>" + MyStrings.VbCrLf();
                                    wmiinfo = wmiinfo+"</l" + id + ">" + MyStrings.VbCrLf();
                                    id++;
                                }

                            }
                        }
                        finally
                        {
                            // Each group object is disposed even when it is skipped or its member
                            // query throws.
                            mo.Dispose();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Logging.Log(err);
            }
            return wmiinfo + "</USERSINGROUP>" + MyStrings.VbCrLf();
        }

        /// <summary>
        /// Returns the text after ",Name=" minus its final character, the closing quote;
        /// Win32_Group.Domain="HOST",Name="Users" yields Users. The +1 on start and the -1 in
        /// Substring cancel for the offset, while the length is one short of the remainder. If the
        /// marker is missing, IndexOf gives -1 and the result starts at offset 7 instead; a string
        /// too short for that returns an empty string.
        /// </summary>
        public static string GetGroupname(string WMIvalue)
        {
            int start;
            try
            {
                start = Convert.ToInt32(WMIvalue.IndexOf("\",Name=\"") + "\",Name=\"".Length + 1);
                return WMIvalue.Substring(start - 1, WMIvalue.Length - start);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the text between .Domain=" and ",Name=", so
        /// Win32_UserAccount.Domain="HOST",Name="user1" gives HOST. If .Domain=" is absent, the
        /// result runs from the start of the string up to ",Name=". If ",Name=" is absent, the
        /// negative length throws and an empty string is returned.
        /// </summary>
        public static string GetDomainname(string WMIvalue)
        {
            int start;
            int einde;
            try
            {
                if ((WMIvalue.ToLower().IndexOf(".Domain=\"".ToLower()) + 1) != 0)
                {
                    start = Convert.ToInt32(WMIvalue.IndexOf(".Domain=\"") + ".Domain=\"".Length + 1);
                }
                else
                {
                    start = 1;
                }
                einde = WMIvalue.IndexOf("\",Name=\"");
                return WMIvalue.Substring(start - 1, einde - start + 1);
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Uses the same extraction as GetGroupname, applied to PartComponent, so a member path
        /// ending Win32_UserAccount.Domain="HOST",Name="user1" yields user1.
        /// </summary>
        public static string GetUsername(string WMIvalue)
        {
            int start;
            try
            {
                start = Convert.ToInt32(WMIvalue.IndexOf("\",Name=\"") + "\",Name=\"".Length + 1);
                return WMIvalue.Substring(start - 1, WMIvalue.Length - start);
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Returns "2" when the member path names a Win32_SystemAccount and "1" for anything else,
        /// including user accounts and groups nested as members.
        /// </summary>
        public static string GetAccounttype(string WMIvalue)
        {
            if (WMIvalue.IndexOf("Win32_SystemAccount.Domain=\"") == -1)
            {
                return "1";
            }
            return "2";
        }

        /// <summary>
        /// Reports whether a query can be issued. It returns true when Get completes without
        /// throwing and false on any exception, including a bad scope or a connection failure
        /// within the one-minute connection timeout. The results are never enumerated.
        /// </summary>
        public static bool WMIQueryValid(string querystr, string scopestring = "root\\cimv2")
        {
            ManagementScope WMIscope = null;
            ManagementObjectSearcher searcher = null;
            var wmioption = new ConnectionOptions { Timeout = new TimeSpan(0, 1, 0) };

            try
            {
                WMIscope = new ManagementScope(scopestring, wmioption);
                using (searcher = new ManagementObjectSearcher( querystr ))
                {
                    searcher.Options.ReturnImmediately = true;
                    searcher.Options.Rewindable = false;
                    searcher.Options.Timeout = new TimeSpan(0, 15, 0);
                    searcher.Scope = WMIscope;
                    searcher.Get();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs querystr in scopestring and writes up to 1000 rows as &lt;l1&gt;…&lt;lN&gt; inside
        /// a &lt;section&gt; element, one child per property named after it, with the value in a
        /// value attribute. A few property names get event-log handling, and everything else is
        /// turned into text. The finished text is returned only for a full rescan, an
        /// always-included section, or when InventoryComputer.SectionNeedsUpdate accepts it;
        /// otherwise the result is an empty string.
        /// </summary>
        public static string GetWMI(IConfig Config, string querystr, string section, string scopestring = "root\\cimv2")
        {

            var ret = "";
            int i = 1;
            string columnvalue = "";
            // The connection is bounded at one minute, while the query itself may take up to 30
            // minutes.
            var wmioption = new ConnectionOptions { Timeout = new TimeSpan(0, 1, 0) };

            ret = "<" + section + ">" + MyStrings.VbCrLf();

            try
            {
                ManagementScope WMIscope = new ManagementScope(scopestring, wmioption);

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(  querystr))
                {
                    try
                    {
                        searcher.Options.ReturnImmediately = true;
                        searcher.Options.Rewindable = false;
                        searcher.Options.Timeout = new TimeSpan(0, 30, 0);
                        searcher.Scope = WMIscope;
                        foreach (ManagementBaseObject mo in searcher.Get())
                        {
                            ret = ret + "<l" + i + ">" + MyStrings.VbCrLf();
                            foreach (PropertyData p in mo.Properties)
                            {
                                // Property names become element names without encoding, and only
                                // the value passes through XMLEncode. columnvalue is reset for
                                // each property, so a null value writes an empty attribute.
                                ret = ret+"<" + p.Name + " value=\"";
                                columnvalue = "";
                                switch (p.Name.ToLower())
                                {
                                    case "timegenerated":
                                        try
                                        {
                                            if (mo[p.Name] != null)
                                            {
                                                // The time is converted using the Vista flag and
                                                // bias from Config. An exception, such as an invalid
                                                // date or a non-numeric bias, writes "Error
                                                // retrieving value" instead.
                                                columnvalue = WMI.EventlogToDateTime(mo[p.Name].ToString(), Config.IsVistaOrHigher, Config.bias);
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            columnvalue = "Error retrieving value";
                                        }

                                        break;
                                    case "message":
                                        try
                                        {
                                            if (mo[p.Name] != null)
                                            {
                                                // Messages are capped at 3900 characters; the length
                                                // test uses Trim, and the truncated text uses Trimm.
                                                if (MyStrings.Len(mo[p.Name].ToString().Trim()) > 3900)
                                                {
                                                    columnvalue = MyStrings.Left(mo[p.Name].ToString().Trimm(), 3900);
                                                }
                                                else
                                                {
                                                    columnvalue = mo[p.Name].ToString().Trimm();
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            columnvalue = "Error retrieving value";
                                        }
                                        break;
                                    case "type":
                                        try
                                        {
                                            if (mo[p.Name] != null)
                                            {
                                                // In the EVENTLOG section, the type text is coded
                                                // after MyStrings.LCase: error becomes 1, warning 2
                                                // and security audit failure 5. Any other type, such
                                                // as "information", leaves the value empty.
                                                if (section == "EVENTLOG")
                                                {
                                                    switch (MyStrings.LCase(mo[p.Name].ToString().Trimm()))
                                                    {
                                                        case "error":
                                                            columnvalue = "1";
                                                            break;
                                                        case "warning":

                                                            columnvalue = "2";
                                                            break;
                                                        case "security audit failure":

                                                            columnvalue = "5";
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    columnvalue = mo[p.Name].ToString().Trimm();
                                                }

                                            }
                                        }
                                        catch (Exception)
                                        {
                                            columnvalue = "Error retrieving value";
                                        }
                                        break;
                                    default:
                                        try
                                        {
                                            if (mo[p.Name] != null)
                                            {
                                                // The break statements in this branch leave the
                                                // switch, not the row loop. Booleans become 1 or 0
                                                // and arrays go through ConvertArray; an array
                                                // conversion error is logged and the value is left
                                                // empty.
                                                if (mo[p.Name] is bool)
                                                {
                                                    columnvalue = (bool)mo[p.Name] ? "1" : "0";
                                                    break;
                                                }
                                                if (mo[p.Name] is Array)
                                                {
                                                    try
                                                    {
                                                        columnvalue = ((Array)mo[p.Name]).ConvertArray().Trimm();

                                                    }
                                                    catch (Exception err)
                                                    {
                                                        Logging.Log(err.Message + " " + err.StackTrace);
                                                    }
                                                    break;
                                                }
                                                columnvalue = mo[p.Name].ToString().Trimm();
                                                break;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            columnvalue = "Error retrieving value";
                                        }

                                        break;
                                }
                                ret = ret+ MyStrings.XMLEncode(columnvalue) + "\"/>" + MyStrings.VbCrLf();
                            }
                            ret = ret+"</l" + i + ">" + MyStrings.VbCrLf();
                            i++;
                            // i holds the next row number, so after the 1000th row it becomes 1001
                            // and the loop stops, capping the output at 1000 rows.
                            if (i > 1000)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        Logging.Log(err.Message + " " + err.StackTrace);
                    }
                }


            }
            catch (Exception er)
            {
                Logging.Log(er.Message + " " + er.StackTrace);
            }

            // Unlike the other builders, no line separator follows the closing tag.
            ret = ret + "</" + section + ">";

            // The conditions short-circuit, so SectionNeedsUpdate is consulted only when no full
            // rescan is needed and the section is not always included.
            return (Config.NeedsFullRescan || IsAlwaysIncludedSection(section)
                || InventoryComputer.SectionNeedsUpdate(ret, section)) ? ret : "";
        }

        /// <summary>
        /// Matching is an exact, case-sensitive comparison against these five names.
        /// </summary>
        public static bool IsAlwaysIncludedSection(string section)
        {
            // Do not exclude these volatile sections
            // With smart scans, they would always be included into the inventory, but will be roaming forever until some changes are detected automatically

            return new List<string> { "EVENTLOG", "UPTIME", "PROCESS", "HARDDISK", "SERVICES" }.Contains(section);
        }

        /// <summary>
        /// Parses the leading yyyyMMddHHmmss digits of a WMI datetime string into a DateTime,
        /// ignoring fractions and offset. Asterisks, which mark unspecified fields, are first
        /// replaced by 0. A parse failure is logged and leaves the remaining fields at 0. A result
        /// the constructor rejects, or one outside SqlDateTime's range, is clamped to
        /// SqlDateTime.MinValue or MaxValue. For example, an all-asterisk string gives year 0, the
        /// constructor throws, and MinValue is returned.
        /// </summary>
        public static DateTime WMIDateToDate(string s)
        {
            int intYear = 0;
            int intMonth = 0;
            int intDay = 0;
            int intHour = 0;
            int intMinute = 0;
            int intSecond = 0;

            s = s.Replace("*", "0");

            try
            {
                intYear = int.Parse(MyStrings.Left(s, 4));
                intMonth = int.Parse(s.Substring(4, 2));
                intDay = int.Parse(s.Substring(6, 2));
                intHour = int.Parse(s.Substring(8, 2));
                intMinute = int.Parse(s.Substring(10, 2));
                intSecond = int.Parse(s.Substring(12, 2));
            }
            catch (Exception err)
            {
                Logging.Log(err.Message + err.StackTrace);
            }
            DateTime ret;
            try
            {
                ret = new DateTime(intYear, intMonth, intDay, intHour, intMinute, intSecond);
            }
            catch (ArgumentOutOfRangeException)
            {
                ret = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            }

            if (ret < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                ret = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            }

            if (ret > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
            {
                ret = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
            }
            return ret;
        }


        /// <summary>
        /// Parses the same fixed-position fields as WMIDateToDate; only when VistaOrLater is true
        /// does it add Bias as minutes and format the result with the current culture, otherwise it
        /// returns an empty string. There is no range fallback, so an invalid date throws from the
        /// DateTime constructor to the caller, and GetWMI then writes "Error retrieving value". A
        /// Bias of "60" shifts the time forward one hour, while a null or blank Bias adds nothing.
        /// </summary>
        public static string EventlogToDateTime(string s, bool VistaOrLater, string Bias)
        {
            DateTime iDate;
            int intYear = 0;
            int intMonth = 0;
            int intDay = 0;
            int intHour = 0;
            int intMinute = 0;
            int intSecond = 0;

            s = s.Replace("*", "0");

            try
            {
                intYear = int.Parse(MyStrings.Left(s, 4));
                intMonth = int.Parse(s.Substring(4, 2));

                intDay = int.Parse(s.Substring(6, 2));

                intHour = int.Parse(s.Substring(8, 2));

                intMinute = int.Parse(s.Substring(10, 2));

                intSecond = int.Parse(s.Substring(12, 2));
            }
            catch (Exception err)
            {
                Logging.Log(err);
            }

            iDate = new DateTime(intYear, intMonth, intDay, intHour, intMinute, intSecond);

            var ret = "";
            if (VistaOrLater)
            {
                ret = Convert.ToString(iDate.AddMinutes(string.IsNullOrWhiteSpace(Bias) ? 0 : int.Parse(Bias)));
            }

            return ret;

        }

        /// <summary>
        /// Joins an array's elements for output: an empty array gives "" and a single element gives
        /// its ToString. Longer arrays append each element followed by " , ", with UInt16 values
        /// wrapped in brackets. MyStrings.Left is then given the length minus two, cutting into the
        /// last separator; UInt16 {1, 2} builds "[1] , [2] , " before the cut. Callers pass the
        /// result through Trimm.
        /// </summary>
        private static string ConvertArray(this Array myarray)
        {
            int i;
            string ret = "";

            if (myarray.Length == 0)
            {
                return "";
            }
            else if (myarray.Length == 1)
            {
                ret = myarray.GetValue(0).ToString();
            }
            else
            {
                for (i = 0; i <= myarray.Length - 1; i++)
                {
                    if (myarray.GetValue(i) is UInt16)
                    {
                        ret = ret + "[" + Convert.ToUInt16(myarray.GetValue(i)) + "] , ";
                    }
                    else
                    {
                        ret = ret + myarray.GetValue(i) + " , ";
                    }
                }
                ret = MyStrings.Left(ret, ret.Length - 2);
            }

            return ret;
        }
    }
}
