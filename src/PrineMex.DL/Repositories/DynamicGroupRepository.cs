/*
 * Turns a stored list of asset-group rules into one SQL query and runs it to get the matching
 * asset IDs. The public Querybuilder overload opens a connection and hands it to the second
 * overload. That overload reads the rule rows and counts rule kinds to pick the FROM prefixes. It
 * then walks the rows once, asking From for join text, GetCompare (through GetOperator and the
 * enum-to-column Querybuilder) for each condition, and DynamicSoftwareQuery for software
 * fragments. Each rule's value becomes a numbered @p parameter, and one running counter drives
 * both that number and the number GetCompare writes into the text.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using PrineMex.IDL;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The class has no fields; all state lives in the locals of each call and in DB.Instance.
    /// </summary>
    public class DynamicGroupRepository : IDynamicGroupRepository
    {
        #region Methods

        #region Public

        /// <summary>
        /// This overload owns its connection: it opens one, passes it to the connection-taking
        /// overload and closes it. The inner overload catches its own exceptions and returns null,
        /// so CloseConn is reached even when the query fails. The using block still disposes the
        /// connection if OpenConn itself throws.
        /// </summary>
        public DataTable Querybuilder(
            int assetGroupId, 
            string scanServer, 
            [Optional] int assetId, 
            [Optional, DefaultParameterValue(true)] bool thisScanServer)
        {
            using (var conn = DB.Instance.NewDbConnection(68, "DefaultConnection" ,"AssetGroupService"))
            {
                DB.Instance.OpenConn(conn);
                var result = Querybuilder(assetGroupId, scanServer, conn, assetId, thisScanServer);
                DB.Instance.CloseConn(conn);
                return result;
            }
        }

        /// <summary>
        /// Builds and runs the group query on a connection the caller has already opened. An
        /// assetId of 0 means no single-asset filter, and thisScanServer chooses between matching
        /// the given scan server and excluding it. Returns null after logging if anything throws,
        /// and an empty DataTable when the group has no rules.
        /// </summary>
        public DataTable Querybuilder(
            int assetGroupId, 
            string scanServer, 
            IDbConnection connection,
            [Optional] int assetId, 
            [Optional, DefaultParameterValue(true)] bool thisScanServer)
        {
            // Sets the calling thread to the invariant culture so the ToString and string.Format
            // calls below format the same on every machine. The setting is not restored, so it
            // stays on the thread after return.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var getQuery = string.Empty;
                StringBuilder conditions;
                StringBuilder sql;
                StringBuilder stringBuilderFrom;
                string ruleOperator;
                string adsiPath;
                string softwareSuffix;
                string softwarePrefix;
                string previousColumn;
                bool hasDynamicSoftware;
                int dynamicCount;
                int softwareCount;
                string operatingSystemPrefix;
                int column3RuleCount;
                // Stays empty, and is returned as such, when the stored procedure yields no rule
                // rows.
                DataTable assetIds = new DataTable();
                int assetIdParams;

                // Reads the group's rules; each row must carry the Column, Operator, CompareValue,
                // SoftwareVersion and ContainsTextInVersion cells read below.
                using (var assetIdTable = DB.Instance.ExecuteDataset(connection, "[{0}].[DynamicGroupDBAssetIDGet]", DB.Instance.NewDBParameter("@AssetGroupId", assetGroupId)))
                {
                    stringBuilderFrom = new StringBuilder();
                    conditions = new StringBuilder();
                    sql = new StringBuilder();
                    softwarePrefix = string.Empty;
                    softwareSuffix = string.Empty;
                    ruleOperator = string.Empty;
                    previousColumn = string.Empty;
                    operatingSystemPrefix = string.Empty;
                    dynamicCount = 0;
                    softwareCount = 0;
                    column3RuleCount = 0;
                    hasDynamicSoftware = false;

                    // This first pass only counts, because the FROM prefix and the size of the
                    // parameter array must be known before any row becomes SQL. Example: rules
                    // Column 1/Operator 1, Column 1/Operator 3 and Column 3 give dynamicCount 2,
                    // softwareCount 1 and column3RuleCount 1.
                    foreach (DataRow row in assetIdTable.Rows)
                    {
                        if (row["Column"].ToString() == "1") { dynamicCount++; }
                        if (row["Column"].ToString() == "1" && row["Operator"].ToString() != "3" && row["Operator"].ToString() != "4") { softwareCount++; }
                        if (row["Column"].ToString() == "3") { column3RuleCount++; }
                    }

                    if (column3RuleCount > 0) { operatingSystemPrefix = "OperatingSystem."; }
                    if (softwareCount > 0) { softwarePrefix = "Software."; softwareSuffix = "Software."; }
                    // With the counts from the example above this yields "SELECT Distinct
                    // Assets.AssetID FROM OperatingSystem.Software.AssetsSoftware."; with no
                    // Column 1 or 3 rules it is just "... FROM Assets".
                    stringBuilderFrom.Append("SELECT Distinct Assets.AssetID FROM " + operatingSystemPrefix + softwarePrefix + "Assets" + softwareSuffix);
                    // One slot for @scanServer, plus one for @assetId when a single asset is
                    // requested.
                    int queryParameterCount = 1;
                    if (assetId != 0)
                    {
                        queryParameterCount++;
                    }

                    assetIdParams = 0;
                    // Holds one value parameter per rule, one extra version parameter per Column 1
                    // rule, and the query parameters. Example: 3 rules, one of them Column 1, with
                    // assetId 5, give 3 + 1 + 2 = 6 slots: @p0 to @p3, @scanServer and @assetId.
                    var parameters = new IDbDataParameter[assetIdTable.Rows.Count + dynamicCount + queryParameterCount];

                    foreach (DataRow row in assetIdTable.Rows)
                    {
                        // From searches the text built so far, so each join fragment is appended
                        // at most once, however many rules need it.
                        stringBuilderFrom.Append(From(row, stringBuilderFrom.ToString())); 
                        // Called before assetIdParams is incremented, so the @p number in the
                        // compare text equals the index of the parameter created for this row
                        // below. For Column 1 rows, teller + 1 is the slot of the version
                        // parameter.
                        var ruleCompare = GetCompare(row, assetIdParams);

                        // Holds this row's operator. It is set here before the comparisons, so the
                        // later check against row["Operator"] always matches and only the test for
                        // 3 or 4 decides between AND and OR.
                        ruleOperator = row["Operator"].ToString();
                        // previousColumn stays empty until the first row sets it, so it marks the first rule.
                        // This relies on a row's Column never turning into an empty string.
                        if (previousColumn == string.Empty) //First Row
                        {
                            previousColumn = row["Column"].ToString();
                            // Opens the parenthesis that is closed after the loop, just before the
                            // optional INTERSECT.
                            conditions.Append("(Assets." + ruleCompare.Item1); //add first compare to conditions
                            if (row["Column"].ToString() == "1" && (row["Operator"].ToString() == "3" || row["Operator"].ToString() == "1"))
                            {
                                //dynamic software
                                sql.Append(DynamicSoftwareQuery(row, assetIdParams)); //add dynamic software compare to sql
                                hasDynamicSoftware = true;
                            }
                        }
                        else //Other Rows
                        {
                            // Consecutive rules on the same column are joined with AND when the
                            // operator is 3 or 4, and with OR otherwise; a change of column always
                            // joins with AND. Rows combine in the order the stored procedure
                            // returns them, so only adjacent rules are grouped.
                            if (previousColumn == row["Column"].ToString()) //same column
                            {
                                if (ruleOperator == row["Operator"].ToString() && (row["Operator"].ToString() == "3" || row["Operator"].ToString() == "4"))
                                {
                                    conditions.Append(" AND ");
                                    // Only operator 3 can reach here, since the enclosing test
                                    // allows 3 or 4 and this one allows 3 or 1.
                                    if (row["Column"].ToString() == "1" && (row["Operator"].ToString() == "3" || row["Operator"].ToString() == "1"))
                                    {
                                        // hasDynamicSoftware tells whether sql already holds a
                                        // fragment, so a connector is added only between fragments
                                        // and never before the first.
                                        if (hasDynamicSoftware) { sql.Append(" AND "); }
                                        sql.Append(DynamicSoftwareQuery(row, assetIdParams)); //dynamic software
                                        hasDynamicSoftware = true;
                                    }
                                }
                                else
                                {
                                    conditions.Append(" OR "); //Change to or
                                    if (row["Column"].ToString() == "1" && (row["Operator"].ToString() == "3" || row["Operator"].ToString() == "1"))
                                    {
                                        if (hasDynamicSoftware) { sql.Append(" OR "); }
                                        sql.Append(DynamicSoftwareQuery(row, assetIdParams)); //dynamic software
                                        hasDynamicSoftware = true;
                                    }
                                }
                            }
                            else
                            {
                                conditions.Append(" AND "); //other column
                                if (row["Column"].ToString() == "1")
                                {
                                    if (row["Operator"].ToString() == "3" || row["Operator"].ToString() == "1")
                                    {
                                        if (hasDynamicSoftware) { sql.Append(" AND "); }
                                        sql.Append(DynamicSoftwareQuery(row, assetIdParams));
                                        hasDynamicSoftware = true;
                                    }
                                }
                            }
                            // Updated after the connector is chosen, so the next row is compared
                            // against this one.
                            previousColumn = row["Column"].ToString();
                            conditions.Append(ruleCompare.Item1);
                        }

                        // Column 14 values go through StringHelpers.FixAdsiPath before binding;
                        // every other column binds CompareValue as it is.
                        if (row["Column"].ToString() == "14")
                        {
                            adsiPath = StringHelpers.FixAdsiPath(row["CompareValue"].ToString());
                            // Item2 is non-blank only for the Like and NotLike operators, and then
                            // the value is wrapped in % for a contains match: "web" becomes
                            // "%web%".
                            if(!string.IsNullOrWhiteSpace(ruleCompare.Item2))
                            {
                                parameters[assetIdParams] = DB.Instance.NewDBParameter("@p" + assetIdParams, "%" + adsiPath + "%");
                            }
                            else
                            {
                                parameters[assetIdParams] = DB.Instance.NewDBParameter("@p" + assetIdParams, adsiPath);
                            }
                            
                        }
                        else
                        {
                            if(!string.IsNullOrWhiteSpace(ruleCompare.Item2))
                            {
                                parameters[assetIdParams] = DB.Instance.NewDBParameter("@p" + assetIdParams, string.Format("%{0}%", row["CompareValue"]));
                            }
                            else
                            {
                                parameters[assetIdParams] = DB.Instance.NewDBParameter("@p" + assetIdParams, row["CompareValue"].ToString());
                            }
                        }
                        // Moves to the next free slot. Column 1 rows take a second slot below,
                        // which keeps the counter in line with the teller + 1 that GetCompare and
                        // DynamicSoftwareQuery already wrote.
                        assetIdParams++;

                        if (row["Column"].ToString() == "1")
                        {
                            string version;
                            // A blank version becomes "%", so the bound value is "%%%"; version
                            // "10" binds as "%10%".
                            if (string.IsNullOrWhiteSpace(row["SoftwareVersion"].ToString())) { version = "%"; } else { version = row["SoftwareVersion"].ToString(); }
                            parameters[assetIdParams] = DB.Instance.NewDBParameter("@p" + assetIdParams, string.Format("%{0}%", version));
                            assetIdParams++;
                        }
                    }


                    // With no rules nothing is queried, and the empty table created above is
                    // returned.
                    if (assetIdTable.Rows.Count != 0)
                    {
                        // Takes the slot right after the last rule parameter, that is index rows +
                        // dynamicCount.
                        parameters[assetIdParams] = DB.Instance.NewDBParameter("@scanServer", scanServer);
                        // The WHERE clause is appended to the FROM builder, so it comes before the
                        // rule conditions in the final text. When thisScanServer is false, assets
                        // of other scan servers are kept, plus rows on this server whose AssetID
                        // is null.
                        if (thisScanServer) { stringBuilderFrom.Append(" WHERE Assets.ScanServer = @scanServer"); }
                        else { stringBuilderFrom.Append(" WHERE (Assets.ScanServer <> @scanServer OR (Assets.ScanServer = @scanServer AND Assets.AssetID IS NULL))"); }
                        if (assetId != 0)
                        {
                            assetIdParams++;
                            parameters[assetIdParams] = DB.Instance.NewDBParameter("@assetId", assetId);
                            stringBuilderFrom.Append(" AND Assets.AssetID = @assetId");
                        }

                        if (sql.Length != 0)
                        {
                            // Closes the rule group and, when any software fragment was built,
                            // intersects it with the combined software fragments.
                            conditions.Append(")" + " INTERSECT (" + sql + ")");
                        }
                        else
                        {
                            conditions.Append(")");
                        }

                        // Joined in exactly this order: the select with its joins and WHERE, then
                        // the rule conditions, then the semicolon.
                        getQuery = string.Format(@"{0}{1}{2}", stringBuilderFrom, conditions, ";"); //Terminated with semicolon
                        assetIds = DB.Instance.ExecuteDataset(connection, getQuery, parameters);
                    }
                }
                return assetIds;
            }
            catch (Exception e)
            {
                // Any failure, including one in the stored procedure call, is logged at Info level
                // and reaches the caller only as a null result.
                Logging.Info(e, "{DB.Repositories.DynamicGroup.Querybuilder: Error.}");
                return null;
            }
        }

        /// <summary>
        /// Values match the numeric Column codes in the rule rows. 4 is not defined, so a row with
        /// Column 4 falls to the default branches of From and of the column-name Querybuilder.
        /// </summary>
        public enum Compare
        {
            Assetname = 1,
            Domain = 2,
            Software = 3,
            Iplocation = 5,
            ComputerOu = 6,
            Assettype = 7,
            WindowsOs = 8,
            WindowsServicePack = 9,
            ScanServer = 10,
            Architecture = 11,
            State = 12,
            Memory = 13,
            Domainrole = 14,
            Location = 15,
            Model = 16,
            Manufacturer = 17,
            Chassis = 18,
            Custom1 = 19,
            Custom2 = 20,
            Custom3 = 21,
            Custom4 = 22,
            Custom5 = 23,
            Custom6 = 24,
            Custom7 = 25,
            Custom8 = 26,
            Custom9 = 27,
            Custom10 = 28,
            Custom11 = 29,
            Custom12 = 30,
            Custom13 = 31,
            Custom14 = 32,
            Custom15 = 33,
            Custom16 = 34,
            Custom17 = 35,
            Custom18 = 36,
            Custom19 = 37,
            Custom20 = 38
        }

        /// <summary>
        /// Values match the numeric Operator codes in the rule rows.
        /// </summary>
        public enum Operator
        {
            Equal = 1,
            NotEqual = 2,
            Like = 3,
            NotLike = 4,
            LargerOrEqual = 5,
            SmallerOrEqual = 6
        }

        public static Tuple<string, string, string, string> GetOperator(
            Operator Op,
            DataRow AssetIDTableRows,
            int teller)
        {
            switch (Op)
            {
                case Operator.LargerOrEqual:
                    return Tuple.Create(
                        ">=",
                        "Compare",
                        "@p" + teller.ToString(),
                        string.Empty);
                case Operator.Like:
                    return Tuple.Create(
                        ">=",
                        "Contains(Compare,",
                        "@p" + teller.ToString(),
                        "@p" + teller.ToString());
                case Operator.NotEqual:
                    return Tuple.Create(
                        "=<",
                        "Compare",
                        "@p" + teller.ToString(),
                        string.Empty);
                case Operator.NotLike:
                    return Tuple.Create(
                        "=<",
                        "Contains(Compare,",
                        "@p" + teller.ToString(),
                        "@p" + teller.ToString());
                case Operator.SmallerOrEqual:
                    return Tuple.Create(
                        "<=",
                        "Compare",
                        "@p" + teller.ToString(),
                        string.Empty);
                // Covers Equal and any code outside the enum, giving "=".
                default:
                    return Tuple.Create(
                        "=",
                        "Compare",
                        "@p" + teller.ToString(),
                        string.Empty);
            }
        }

        /// <summary>
        /// Returns the join text that a rule's column needs, or empty when the column needs none or
        /// the same fragment already occurs in the text passed in. Architecture, Memory and
        /// Domainrole share one fragment, so only the first of them adds it. The cast unboxes the
        /// cell, so the Column cell must hold an int; codes outside the enum return empty.
        /// </summary>
        public static string From(DataRow assetIdTableRow, string stringbuilder)
        {
            switch ((Compare)assetIdTableRow["Column"])
            {
                case Compare.Architecture:
                case Compare.Memory:
                case Compare.Domainrole:
                    if (stringbuilder.Contains(" JOIN OperatingSystem."))
                    {
                        return string.Empty;
                    }
                    return " JOIN OperatingSystem.";
                case Compare.Assetname:
                case Compare.Domain:
                case Compare.Software:
                case Compare.Iplocation:
                case Compare.Assettype:
                case Compare.ScanServer:
                case Compare.State:
                case Compare.Location:
                case Compare.Model:
                case Compare.Manufacturer:
                case Compare.Custom1:
                case Compare.Custom2:
                case Compare.Custom3:
                case Compare.Custom4:
                case Compare.Custom5:
                case Compare.Custom6:
                case Compare.Custom7:
                case Compare.Custom8:
                case Compare.Custom9:
                case Compare.Custom10:
                case Compare.Custom11:
                case Compare.Custom12:
                case Compare.Custom13:
                case Compare.Custom14:
                case Compare.Custom15:
                case Compare.Custom16:
                case Compare.Custom17:
                case Compare.Custom18:
                case Compare.Custom19:
                case Compare.Custom20:
                    return string.Empty;
                case Compare.Chassis:
                    if (stringbuilder.Contains(" JOIN BIOS."))
                    {
                        return string.Empty;
                    }
                    return " JOIN BIOS.";
                case Compare.ComputerOu:
                    if (stringbuilder.Contains(" JOIN Groups."))
                    {
                        return string.Empty;
                    }
                    return " JOIN Groups.";
                case Compare.WindowsOs:
                    if (stringbuilder.Contains(" JOIN AdsiInfo. ON (Assets.AssetId = AdsiInfo.AssetID)"))
                    {
                        return string.Empty;
                    }
                    return " JOIN AdsiInfo. ON (Assets.AssetId = AdsiInfo.AssetID)";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a column code to the SQL column name used in the compare text. An unknown code
        /// yields the literal "Asset Group Query Error", which is placed into the SQL instead of
        /// raising an error.
        /// </summary>
        internal static string Querybuilder(Compare compare)
        {
            switch (compare)
            {
                case Compare.Architecture:
                    return "Res.Architecture";
                case Compare.Assetname:
                    return "Assets.AssetName";
                case Compare.Assettype:
                    return "AssetType";
                case Compare.ComputerOu:
                    return "Groups.Name";
                case Compare.Custom1:
                    return "Custom.Custom1";
                case Compare.Custom2:
                    return "Custom.Custom2";
                case Compare.Custom3:
                    return "Custom.Custom3";
                case Compare.Custom4:
                    return "Custom.Custom4";
                case Compare.Custom5:
                    return "Custom.Custom5";
                case Compare.Custom6:
                    return "Custom.Custom6";
                case Compare.Custom7:
                    return "Custom.Custom7";
                case Compare.Custom8:
                    return "Custom.Custom8";
                case Compare.Custom9:
                    return "Custom.Custom9";
                case Compare.Custom10:
                    return "Custom.Custom10";
                case Compare.Custom11:
                    return "Custom.Custom11";
                case Compare.Custom12:
                    return "Custom.Custom12";
                case Compare.Custom13:
                    return "Custom.Custom13";
                case Compare.Custom14:
                    return "Custom.Custom14";
                case Compare.Custom15:
                    return "Custom.Custom15";
                case Compare.Custom16:
                    return "Custom.Custom16";
                case Compare.Custom17:
                    return "Custom.Custom17";
                case Compare.Custom18:
                    return "Custom.Custom18";
                case Compare.Custom19:
                    return "Custom.Custom19";
                case Compare.Custom20:
                    return "Custom.Custom20";
                case Compare.Domain:
                    return "Domain";
                case Compare.Domainrole:
                    return "DomainRole";
                case Compare.Iplocation:
                    return "IPLocation";
                case Compare.Memory:
                    return "Memory";
                case Compare.Location:
                    return "Name";
                case Compare.Manufacturer:
                    return "Manufacturer";
                case Compare.Model:
                    return "Model";
                case Compare.ScanServer:
                    return "ScanServer";
                case Compare.Chassis:
                    return "Serial";
                case Compare.Software:
                    return "Version";
                case Compare.State:
                    return "State";
                case Compare.WindowsOs:
                    return "OSPlatform";
                default:
                    return "Asset Group Query Error";
            }
        }

        /// <summary>
        /// Builds one rule's condition text and returns it with GetOperator's marker, which is
        /// non-empty only for Like and NotLike. Example: Assetname, Equal, teller 0 gives " JOIN
        /// Assets.AssetNameCompare@p0\nwhere AssetID is not null)" and an empty marker.
        /// </summary>
        public static Tuple<string, string> GetCompare(DataRow assetIdTableRow, int teller)
        {
            var ruleOperator = (Operator)assetIdTableRow["Operator"];
            var operatorParts = GetOperator(ruleOperator, assetIdTableRow, teller);
            var column = (Compare)assetIdTableRow["Column"];
            var columnName = Querybuilder(column);

            string nullOrPrefix;
            switch (ruleOperator)
            {
                case Operator.NotEqual:
                case Operator.NotLike:
                    // Only NotEqual and NotLike get this null-test prefix, so assets with no value
                    // in the column are selected as well.
                    nullOrPrefix = "(Assets." + columnName + " is null or ";
                    break;

                default:
                    nullOrPrefix = string.Empty;
                    break;
            }

            // Refers to teller + 1, the version parameter the caller binds right after the value
            // for Column 1 rules; "%" is appended when ContainsTextInVersion is empty.
            var end = "\nwhere AssetID is not null and " + "@p" + (teller + 1).ToString() + (string.IsNullOrEmpty(assetIdTableRow["ContainsTextInVersion"].ToString()) ? "%" : string.Empty) + "\nwhere AssetID is not null)";

            switch (column)
            {
                // There are three shapes, chosen by the operator. NotLike passes both tests and
                // takes the first, NotEqual passes only the outer test and takes the second, and
                // all other operators take the third, which includes the compare keyword.
                case Compare.Software:
                    if (operatorParts.Item1.Contains("=<"))
                    {
                        if (operatorParts.Item2.Contains("(Compare"))
                        {
                            return Tuple.Create(
                                " JOIN (SELECT AssetId FROM Software WHERE Assets.AssetId = Software.AssetId AND " + columnName + operatorParts.Item1 + " " + operatorParts.Item3 + end + ")",
                                operatorParts.Item4);
                        }
                        return Tuple.Create(
                            " JOIN (SELECT AssetId FROM Software WHERE Assets.AssetId = Software.AssetId AND " + columnName + operatorParts.Item1 + @") " + operatorParts.Item3 + end + ")",
                            operatorParts.Item4);
                    }
                    return Tuple.Create(
                        " JOIN (SELECT AssetId FROM Software WHERE Assets.AssetId = Software.AssetId AND " + columnName + operatorParts.Item1 + " " + operatorParts.Item2 + operatorParts.Item3 + end + ")",
                        operatorParts.Item4);
                // Produces the same text as the default branch.
                case Compare.WindowsOs:
                    return Tuple.Create(
                        " JOIN " + columnName + operatorParts.Item2 + operatorParts.Item3 + nullOrPrefix + "\nwhere AssetID is not null)",
                        operatorParts.Item4);
                default:
                    return Tuple.Create(
                        " JOIN " + columnName + operatorParts.Item2 + operatorParts.Item3 + nullOrPrefix + "\nwhere AssetID is not null)",
                        operatorParts.Item4);
            }
        }

        #endregion Public

        #region Private

        private static string DynamicSoftwareQuery(
            DataRow row,
            int teller)
        {
            var operatorParts = GetOperator((Operator)row["Operator"], row, teller);
            return ")" + " JOIN Software." + operatorParts.Item2 + operatorParts.Item3 + "\nwhere AssetID is not null and " + "@p" + (teller + 1).ToString() + (string.IsNullOrEmpty(row["ContainsTextInVersion"].ToString()) ? "%" : string.Empty) + ")";
        }

        #endregion Private

        #endregion Methods
    }
}
