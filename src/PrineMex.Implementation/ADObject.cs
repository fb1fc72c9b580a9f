using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.ActiveDirectory;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Helper;

namespace PrineMex
{
#pragma warning disable 659

    public abstract partial class ADObject

    {
        /// <summary>
        /// Maps keys of the attribute bag to columns of tblADObjects; every key listed here is
        /// written on each save, and a key the object lacks is written as null.
        /// </summary>
        private static readonly Dictionary<string, string> _myAdFieldToColMapping;

        static ADObject()
        {
            _myAdFieldToColMapping = new Dictionary<string, string>
            {
                {"sAMAccountName", "sAMAccountName"},
                {"domain", "domain"}
            };
        }

        #region vars + class init

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal List<AdProperty> ExtraProperties = new List<AdProperty>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly AdPropertyManager mAdPropertyManager = new AdPropertyManager(new AdPropertyRepository(new DbContextFactory()));

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Dictionary<string, object> mDict;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly List<string> mMemberList;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly List<string> mMemberOfList;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly List<string> mRelativeList;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string mAdEntryManagerAdspath;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string mDomain;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int mADObjectId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly List<BitLockerRecoveryKey> mBitLockerRecoveryKeys = new List<BitLockerRecoveryKey>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly BitLockerRecoveryKeyRepository mBitLockerRecoveryKeyRepository = new BitLockerRecoveryKeyRepository(new DbContextFactory());

        #endregion

        protected abstract List<AdField> SubtypeDict { get; }
        protected abstract string SubtypeTableName { get; }

        /// <summary>
        /// Copies every directory attribute into a case-insensitive bag, except the security
        /// descriptor, which is never stored. Subclass constructors then add derived keys such as
        /// "enabled", "assetId" and the user date fields.
        /// </summary>
        private ADObject(DirectoryEntry objDe, string domain)
        {
            mDict = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var propertyName in objDe.Properties.PropertyNames)
            {
                try
                {
                    if (!((string) propertyName).Equals("nTSecurityDescriptor",
                        StringComparison.InvariantCultureIgnoreCase))
                        mDict[(string) propertyName] = objDe.Properties[(string) propertyName].Value;
                }
                catch (Exception ex)
                {
                    // Only this error code is logged and skipped, leaving that one attribute out
                    // of the bag; any other failure aborts building the object.
                    if (ex.Message.Contains("0x8000500c"))
                        Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, ex,
                            $"Could not retrieve value for {propertyName} on object {objDe.Name}");
                    else
                        throw;
                }
            }

            mDomain = domain;
            // Stored in the bag as well as in the field so that _myAdFieldToColMapping and the
            // subtype column lists can read it like any other attribute.
            mDict["domain"] = domain;


            string objSearch;
            try
            {
                // The container's distinguished name becomes "OU". If the parent can't be read,
                // the fallback below derives it from the object's own name.
                var details = objDe.Parent.Properties;
                objSearch = details.Contains("distinguishedName")
                    ? details["distinguishedName"].Value.ToString()
                    : string.Empty;
            }
            catch
            {
                objSearch = string.Empty;
            }

            try
            {
                // Drops the first RDN: "CN=Bob,OU=Sales,DC=x,DC=y" gives "OU=Sales,DC=x,DC=y". A
                // name with no comma, or one that ends at the first comma, leaves "OU" empty.
                if (string.IsNullOrWhiteSpace(objSearch) && mDict.ContainsKey("distinguishedName"))
                {
                    var dn = mDict["distinguishedName"].ToString();
                    var comma = dn.IndexOf(',');
                    if (comma > 0 && comma + 1 < dn.Length)
                    {
                        objSearch = dn.Substring(comma + 1);
                    }
                }
            }
            catch
            {
                objSearch = string.Empty;
            }

            mDict["OU"] = objSearch;

            // The directory returns a single string or an array depending on the value count, so
            // both shapes are turned into a list.
            mMemberOfList = objDe.Properties.Contains("memberOf")
                ? objDe.Properties["memberOf"].Value.ObjectToEnumerable<string>().ToList()
                : new List<string>();
            mMemberList = objDe.Properties.Contains("member")
                ? objDe.Properties["member"].Value.ObjectToEnumerable<string>().ToList()
                : new List<string>();

            
            // Objects this one manages and its direct reports both count as relatives.
            // WriteRelationsToDb sets this object as their manager.
            var tmpList = new List<string>();
            if (objDe.Properties.Contains("managedObjects"))
                tmpList.AddRange(objDe.Properties["managedObjects"].Value.ObjectToEnumerable<string>());
            if (objDe.Properties.Contains("directReports"))
                tmpList.AddRange(objDe.Properties["directReports"].Value.ObjectToEnumerable<string>());

            mRelativeList = tmpList;

            // -1 marks "not yet in the database". WriteSubtype, the extra-property save and the
            // relation code all check for it.
            set_ObjectId(-1);
        }

        /// <summary>
        /// Serializes WriteRelationsToDb across threads. loadedObjectIds holds the object ids whose
        /// relations have already been loaded into the two caches below.
        /// </summary>
        private static readonly object locker = new object();
        private static readonly List<int> loadedObjectIds = new List<int>();
        /// <summary>
        /// In-memory copy of the relation rows, as (child, parent) id pairs. _managerIds maps an
        /// object id to its manager id. Both are static and live for the whole process.
        /// </summary>
        private static readonly BidirectionalMap<int> _relations = new BidirectionalMap<int>();
        private static readonly Dictionary<int, int> _managerIds = new Dictionary<int, int>();

        private string get_mAdEntryManagerAdspath()
        {
            return mAdEntryManagerAdspath;
        }

        private void set_mAdEntryManagerAdspath(string value)
        {
            mAdEntryManagerAdspath = value;
        }

        #region properties

        public string DistinguishedName
        {
            get
            {
                if (!mDict.ContainsKey("distinguishedName")) return string.Empty;
                return mDict["distinguishedName"].ToString();
            }
        }

        public string sAMAccountName
        {
            get
            {
                if (!mDict.ContainsKey("sAMAccountName")) return string.Empty;
                return mDict["sAMAccountName"].ToString();
            }
        }

        public bool IsEnabled
        {
            // An object without a userAccountControl-derived "enabled" value counts as enabled.
            get { return !mDict.ContainsKey("enabled") || ((bool) mDict["enabled"]); }
        }

        public string Domain => mDomain;

        protected int objectId => mADObjectId;

        #endregion

        private void set_ObjectId(int value)
        {
            mADObjectId = value;
        }

        #region static functions

        /// <summary>
        /// Picks the subtype by objectClass, testing group, then computer, then user. Order matters
        /// because a computer entry also lists "user" among its classes. Unknown classes and
        /// IUSR_/IWAM_ accounts return null.
        /// </summary>
        public static ADObject CreateAdObject(DirectoryEntry objDe, string domain,
            ITsysASServersCachedRow serverSettings, Dictionary<string, object> extraParameters = null)
        {
            var classes = objDe.Properties["objectClass"].Value.ObjectToEnumerable<string>().ToList();

            if (classes.Contains("group", StringComparer.InvariantCultureIgnoreCase))
                return new GroupObject(objDe, domain);
            if (classes.Contains("computer", StringComparer.InvariantCultureIgnoreCase))
                return new ComputerObject(objDe, domain, string.Empty);
            if (classes.Contains("user", StringComparer.InvariantCultureIgnoreCase))
            {
                var adUser = new UserObject(objDe, domain, serverSettings, extraParameters);
                // Don't save ADUsers that start with "IUSR_" or "IWAM_"
                if (adUser.sAMAccountName.StartsWith("IWAM_", StringComparison.InvariantCultureIgnoreCase) ||
                    adUser.sAMAccountName.StartsWith("IUSR_", StringComparison.InvariantCultureIgnoreCase))
                {
                    Logging.LogSection(LogSection.ServerScanner, LogLevel.Debug,
                        "Skipped, Accountname starts with 'IWAM' or 'IUSR'");
                    return null;
                }

                return adUser;
            }

            return null;
        }

        public static ADObject CreateAdComputer(DirectoryEntry objDe, string domain, string assetId)
        {
            return new ComputerObject(objDe, domain, assetId);
        }

        #region relatives

        /// <summary>
        /// Builds the primary group's SID from the object's SID with its last 4 bytes (the RID)
        /// replaced by primaryGroupID, little-endian. Example: 513 is written as \01\02\00\00. Each
        /// byte is escaped as \xx so the SID can go into an LDAP filter.
        /// </summary>
        private string GetPrimaryGroup(DirectoryEntry diEntry)
        {
            var originalPath = diEntry.Path;
            try
            {
                var objectSid = diEntry.Properties.Contains("objectSid")
                    ? diEntry.Properties["objectSid"].Value.ObjectToEnumerable<byte>().ToList()
                    : new List<byte>(0);
                // Throws when primaryGroupID is missing. The catch below logs the error and the
                // method returns null.
                var primaryGroupId = (int) mDict["primaryGroupID"];

                if ((objectSid != null) && (objectSid.Count >= 4) && (primaryGroupId > 0))
                {
                    var userSid = new StringBuilder();
                    for (var i = 0; i < objectSid.Count - 4; i++)
                        userSid.AppendFormat("\\{0:x2}", objectSid[i]);
                    for (var i = 0; i < 4; i++)
                    {
                        userSid.AppendFormat("\\{0:x2}", (primaryGroupId & 0xFF));
                        primaryGroupId >>= 8;
                    }

                    var deSearch = new DirectorySearcher();
                    try
                    {
                        var path = diEntry.Path;
                        var index = path.IndexOf("://", StringComparison.Ordinal);
                        index = index < 0 ? 0 : index + 3;
                        path = path.Substring(index);
                        index = path.IndexOf("/", StringComparison.Ordinal);
                        index = index < 0 ? path.Length : index;
                        path = path.Remove(index);

                        diEntry.Path = "LDAP://" + path;
                        deSearch.SearchRoot = diEntry;
                        deSearch.Filter = "(&(objectCategory=Group)(objectSID=" + userSid + "))";
                        deSearch.PropertiesToLoad.Add("distinguishedName");

                        return (string) deSearch.FindOne()?.Properties["distinguishedName"][0];
                    }
                    finally
                    {
                        deSearch.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "ADObject get primary group for " + DistinguishedName);
            }
            finally
            {
                diEntry.Path = originalPath;
            }

            return null;
        }
        /// <summary>
        /// The reverse of GetPrimaryGroup: finds every object whose primaryGroupID equals this
        /// group's RID. Those objects never list the group in "member", so GroupObject adds them as
        /// members here.
        /// </summary>
        private IEnumerable<string> GetRelativeGroups(DirectoryEntry diEntry)
        {
            var originalPath = diEntry.Path;
            var members = new List<string>();
            try
            {
                var objectSid = diEntry.Properties.Contains("objectSid")
                    ? diEntry.Properties["objectSid"].Value.ObjectToEnumerable<byte>().ToList()
                    : new List<byte>();

                var rid = 0;
                // Reads the last 4 SID bytes as a little-endian RID. A SID shorter than 4 bytes
                // throws, gets logged, and yields an empty list.
                for (var i = 1; i <= 4; i++)
                {
                    rid = (rid << 8) + objectSid[objectSid.Count - i];
                }

                if (rid > 0)
                {
                    var deSearch = new DirectorySearcher();
                    try
                    {
                        var path = diEntry.Path;
                        var index = path.IndexOf("://", StringComparison.Ordinal);
                        index = index < 0 ? 0 : index + 3;
                        path = path.Substring(index);
                        index = path.IndexOf("/", StringComparison.Ordinal);
                        index = index < 0 ? path.Length : index;
                        path = path.Remove(index);

                        diEntry.Path = "LDAP://" + path;

                        deSearch.SearchRoot = diEntry;
                        deSearch.Filter = $"(primaryGroupID={rid})";
                        deSearch.PropertiesToLoad.Add("distinguishedName");

                        foreach (SearchResult sr in deSearch.FindAll())
                            members.Add((string) sr.Properties["distinguishedName"][0]);
                        return members;
                    }
                    finally
                    {
                        deSearch.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "ADObject get primary group for " + DistinguishedName);
            }
            finally
            {
                diEntry.Path = originalPath;
            }

            return members;
        }

        #endregion

        #endregion

        /// <summary>
        /// Looks up an existing row only. The id stays -1 when the account has never been written,
        /// and such references are later filtered out by GetObjectId() &gt; 0.
        /// </summary>
        private void TryLoadADObjectId(IDbConnection sqlConnection)
        {
            var objectId = ServiceStarter.ScanConfig.SqlRepository.GetAdObjectId(DB.Instance, sqlConnection, mDict["sAMAccountName"].ToString(), Domain);
            if (objectId > 0)
                set_ObjectId(objectId);
        }

        /// <summary>
        /// The order is required. The object row must exist so the subtype, extra-property and key
        /// writes all have an id to use, and caching happens last so the cached reference carries
        /// that id.
        /// </summary>
        public void WriteToDb(IDbConnection sqlConnection)
        {
            if (!IsValid())
                return;

            set_ObjectId(CreateAdObject_AdObject(sqlConnection));
            WriteSubtype(sqlConnection);
            CreateAdObject_ExtraProperties(sqlConnection);
            if (GetType() == typeof(ComputerObject))
                CreateAdObject_BitLockerRecoveryKeys(sqlConnection);
            ObjectReference.Cache(this);
        }

        private int CreateAdObject_AdObject(IDbConnection sqlConnection)
        {
            var da = DB.Instance.NewDbDataAdapter();
            var id = -1;
            try
            {
                if (mDict != null && mDict["sAMAccountName"] != null && !string.IsNullOrWhiteSpace(Domain))
                {
                    // Returns the existing row's id, or inserts a row keyed on account and domain
                    // and returns the new id.
                    id = DB.Instance.GetUniqueKey(sqlConnection,
                        "SELECT ADObjectID FROM tblADObjects WHERE sAMAccountName=@sAMAccountName AND Domain=@Domain",
                        "INSERT INTO tblADObjects (sAMAccountName,Domain) VALUES (@sAMAccountName, @Domain)",
                        DB.Instance.NewDBParameter("@sAMAccountName", mDict["sAMAccountName"].ToString()),
                        DB.Instance.NewDBParameter("@Domain", Domain)
                    );

                    var dt = new DataTable();
                    try
                    {
                        da.SelectCommand = DB.Instance.NewDbCommand("select * from tblADObjects where ADObjectID=@id",
                            sqlConnection);
                        DB.Instance.AddParameterWithValue(da.SelectCommand, "@id", id);
                        da.Fill(dt);

                        // Assumes GetUniqueKey yielded an existing id. With id -1 the table is
                        // empty and this indexer throws.
                        var dr = dt.Rows[0];
                        dr.BeginEdit();
                        foreach (var s in _myAdFieldToColMapping.Keys)
                        {
                            if (mDict.Keys.Contains(s))
                                dr[_myAdFieldToColMapping[s]] = mDict[s];
                            else
                                dr[_myAdFieldToColMapping[s]] = null;
                        }

                        dr.EndEdit();
                        TableUpdater.UpdateTable(da, "ADObjects", dt, sqlConnection);

                        ServiceStarter.ScanConfig.SqlRepository.UpdateAdObjectLastScanned(DB.Instance, sqlConnection, id);
                    }
                    finally
                    {
                        dt.Dispose();
                    }
                }
                else
                {
                    var msg = mDict != null && mDict["sAMAccountName"] != null
                        ? $"sAMAccountName: {mDict["sAMAccountName"]}"
                        : "sAMAccountName is empty";
                    msg += string.IsNullOrWhiteSpace(Domain) ? " - Domain is empty" : " - Domain: " + Domain;

                    Logging.DBG("Cannot write AD Object: " + msg);
                }
            }
            finally
            {
                da.Dispose();
            }

            return id;
        }

        protected virtual void WriteSubtype(IDbConnection sqlConnection)
        {
            // Skips the write when the base row could not be created.
            if (objectId < 0) return;

            var da = DB.Instance.NewDbDataAdapter();
            try
            {
                var dt = new DataTable();
                try
                {
                    da.SelectCommand =
                        DB.Instance.NewDbCommand(
                            "select * from " + SubtypeTableName + " where ADObjectID=@ADObjectID", sqlConnection);
                    DB.Instance.AddParameterWithValue(da.SelectCommand, "@ADObjectID", objectId);
                    da.Fill(dt);

                    // A new row receives only the mapped attributes the object actually has; all
                    // other columns keep their database defaults. An existing row has every mapped
                    // column it contains overwritten, with null for missing attributes.
                    if (dt.Rows.Count == 0)
                    {
                        var dr = dt.NewRow();
                        dr["ADObjectID"] = objectId;
                        foreach (var s in SubtypeDict.Where(a => mDict.Keys.Contains(a.ADName)))
                            dr[s.SQLName] = s.Trim(mDict[s.ADName]);

                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        var dr = dt.Rows[0];
                        dr.BeginEdit();

                        foreach (var si in SubtypeDict)
                        {
                            var column = si.SQLName;
                            try
                            {
                                if (dt.Columns.Contains(column))
                                    if (mDict.ContainsKey(si.ADName))
                                        dr[column] = si.Trim(mDict[si.ADName]);
                                    else
                                        dr[column] = null;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        dr.EndEdit();
                    }

                    TableUpdater.UpdateTable(da, SubtypeTableName, dt, sqlConnection);

                    if (objectId < 0)
                        set_ObjectId(DB.Instance.IsSqlServer
                            ? int.Parse(DB.Instance.GetAutogeneratedKeyForTable(sqlConnection, SubtypeTableName)
                                .ToString())
                            : int.Parse(DB.Instance.GetCompactAutogeneratedKey(sqlConnection).ToString()));
                }
                finally
                {
                    dt.Dispose();
                }
            }
            finally
            {
                da.Dispose();
            }
        }

        protected virtual bool IsValid()
        {
            return true;
        }


        public void WriteRelationsToDb(string username, string pass, ITsysASServersCachedRow serverSettings,
            IDbConnection conn)
        {
            WriteRelationsToDb(new[] {this}, username, pass, serverSettings, conn);
        }

        /// <summary>
        /// Syncs group membership and manager links for each object against what earlier calls left
        /// in the static caches. The database rows of an object are loaded into those caches only
        /// the first time that object is seen.
        /// </summary>
        public static void WriteRelationsToDb(IEnumerable<ADObject> objects, string username,
            string pass,
            ITsysASServersCachedRow serverSettings,
            IDbConnection conn)
        {
            lock (locker)
            {
                foreach (var o in objects)
                {
                    if (!loadedObjectIds.Contains(o.objectId))
                    {
                        var adObjectRelations = ServiceStarter.ScanConfig.SqlRepository.GetAdObjectRelations(DB.Instance, conn, o.objectId);
                        try
                        {
                            foreach (DataRow dr in adObjectRelations.Rows)
                            {
                                var relation = new IdPair<int>((int) dr["ChildAdObjectID"],
                                    (int) dr["ParentAdObjectID"]);
                                if (!_relations.Contains(relation))
                                    _relations.Add(relation);
                            }
                        }
                        finally
                        {
                            adObjectRelations?.Dispose();
                        }

                        var adObject = ServiceStarter.ScanConfig.SqlRepository.GetAdObject(DB.Instance, conn, o.objectId);
                        try
                        {
                            foreach (DataRow dr in adObject.Rows)
                                _managerIds[(int) dr["ADObjectID"]] = (int) dr["ManagerADObjectId"];
                        }
                        finally
                        {
                            adObject?.Dispose();
                        }

                        loadedObjectIds.Add(o.objectId);
                    }

                    // "member" entries are children of o, and "memberOf" entries are parents of o.
                    // Pairs are stored as (child, parent), and references without a database id
                    // are dropped.
                    var directMembers = o.GetAdObjects(o.mMemberList, username, pass, serverSettings, conn);
                    var memberOf = o.GetAdObjects(o.mMemberOfList, username, pass, serverSettings, conn);

                    var oldAdObjects = new List<IdPair<int>>(_relations.GetRelated(o.objectId));
                    var newAdObjects = new List<IdPair<int>>(

                        directMembers.Where(a => a.GetObjectId() > 0)
                            .Select(a => new IdPair<int>(a.GetObjectId(), o.objectId)));
                    newAdObjects.AddRange(memberOf.Where(a => a.GetObjectId() > 0)
                        .Select(a => new IdPair<int>(o.objectId, a.GetObjectId())));

                    // After this call oldAdObjects should hold only stale links to delete, and
                    // newAdObjects the links to write. Each new link is deleted before it is
                    // inserted so a pair that already exists is not duplicated.
                    AssetDataWriter.RemoveCommonItems(oldAdObjects, newAdObjects);

                    foreach (var t in oldAdObjects)
                    {
                        ServiceStarter.ScanConfig.SqlRepository.DeleteAdObjectRelation(DB.Instance, conn, t.GetSecond(), t.GetFirst());
                        _relations.Remove(t);
                    }

                    foreach (var t in newAdObjects)
                    {
                        ServiceStarter.ScanConfig.SqlRepository.DeleteAdObjectRelation(DB.Instance, conn, t.GetSecond(), t.GetFirst());
                        ServiceStarter.ScanConfig.SqlRepository.InsertAdObjectRelation(DB.Instance, conn, t.GetSecond(), t.GetFirst());
                        _relations.Add(t);
                    }

                    // No manager attribute means any remembered manager link is cleared. A link is
                    // written only when it differs from the cached one.
                    if (string.IsNullOrWhiteSpace(o.get_mAdEntryManagerAdspath()))
                    {
                        if (_managerIds.ContainsKey(o.objectId))
                        {
                            DB.Instance.ExecuteNonQuery(conn,
                                "UPDATE " + o.SubtypeTableName + " SET ManagerADObjectId=null WHERE ADObjectId=@ADObjectId",
                                DB.Instance.NewDBParameter("@ADObjectId", o.objectId));
                            _managerIds.Remove(o.objectId);
                        }
                    }
                    else
                    {
                        var manager =
                            o.GetAdObjects(new[] {o.get_mAdEntryManagerAdspath()}, username, pass, serverSettings,
                                    conn)

                                .FirstOrDefault();
                        if (manager != null && manager.GetObjectId() > 0)
                        {
                            if (!_managerIds.ContainsKey(o.objectId) ||
                                _managerIds[o.objectId] != manager.GetObjectId())
                            {
                                DB.Instance.ExecuteNonQuery(conn,
                                    "UPDATE " + o.SubtypeTableName +
                                    " SET ManagerADObjectId=@ManagerADObjectId WHERE ADObjectId=@ADObjectId",
                                    DB.Instance.NewDBParameter("@ADObjectId", o.objectId),
                                    DB.Instance.NewDBParameter("@ManagerADObjectId", manager.GetObjectId()));
                                _managerIds[o.objectId] = manager.GetObjectId();
                            }
                        }
                    }

                    // Objects currently cached as reporting to o are compared with o's present
                    // managed objects and reports. Ones no longer listed lose their manager in all
                    // three subtype tables, because their type isn't known here.
                    var directReports =
                        new List<int>(_managerIds.Where(a => a.Value == o.objectId)
                            .Select(a => a.Key));


                    var members = new List<ObjectReference>(o.GetAdObjects(o.mRelativeList, username, pass,
                            serverSettings, conn)
                        .Where(a => a.GetObjectId() > 0));

                    AssetDataWriter.RemoveCommonItems(directReports, members, new IntReferenceComparer());

                    foreach (var t in directReports)
                    {
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE tblADUsers     SET ManagerADObjectId=NULL WHERE ADObjectId=@ADObjectId",
                            DB.Instance.NewDBParameter("@ADObjectId", t));
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE tblADGroups    SET ManagerADObjectId=NULL WHERE ADObjectId=@ADObjectId",
                            DB.Instance.NewDBParameter("@ADObjectId", t));
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE tblADComputers SET ManagerADObjectId=NULL WHERE ADObjectId=@ADObjectId",
                            DB.Instance.NewDBParameter("@ADObjectId", t));

                        _managerIds.Remove(t);
                    }

                    foreach (var member in members)
                    {
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE " + member.GetTableName() +
                            " SET ManagerADObjectId=@ManagerADObjectId WHERE ADObjectId=@ADObjectId",
                            DB.Instance.NewDBParameter("@ADObjectId", member.GetObjectId()),
                            DB.Instance.NewDBParameter("@ManagerADObjectId", o.objectId));
                        _managerIds[member.GetObjectId()] = o.objectId;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves each path to a reference, trying the shared cache first and then binding to the
        /// directory. Credentials that work for a foreign domain are reused within the call. A
        /// domain where every credential failed is stored as null, so later paths in that domain
        /// fail fast. Failures are logged and skipped, so the result may be shorter than the input.
        /// </summary>
        private IEnumerable<ObjectReference> GetAdObjects(IEnumerable<string> adsPaths,
            string username,
            string pass,
            ITsysASServersCachedRow serverSettings,
            IDbConnection conn)
        {
            var domainCredentialDict = new Dictionary<string, ICredential>(StringComparer.OrdinalIgnoreCase);
            var retSet = new List<ObjectReference>();

            foreach (var a in adsPaths)
            {
                if (string.IsNullOrWhiteSpace(a)) continue;

                var retVal = ObjectReference.GetCached(a);
                if (retVal != null)
                {
                    if (!retSet.Contains(retVal))
                        retSet.Add(retVal);
                    continue;
                }

                DirectoryEntry dirEntry = null;
                try
                {
                    ADObject member;
                    string dnsDomain = null;
                    // Everything from the first "dc=" on, lowercased, is the key used to find the
                    // NetBIOS domain, e.g. "cn=a,dc=corp,dc=local" gives "dc=corp,dc=local".
                    // GetDomainAdsiToNetbios builds its keys the same way.
                    var dcIndex = a.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
                    if (dcIndex >= 0)
                    {
                        dnsDomain = a.Substring(dcIndex).ToLowerInvariant();
                    }

                    var domainNetbios = DomainAdsiToNetbios.GetDomainNetBios(dnsDomain);
                    if (string.IsNullOrWhiteSpace(domainNetbios)) domainNetbios = Domain;

                    var row = ServiceStarter.ScanConfig.TsysDomainControllers.GetData(domainNetbios);
                    var dc = row != null ? row.DomainControllerDns : a.GetDnsDomainFromAdsiPath();

                    if (Domain.Equals(domainNetbios, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A "/" inside a distinguished name must be escaped, or the LDAP path
                        // would treat it as a separator.
                        dirEntry = new DirectoryEntry("LDAP://" + dc + "/" + a.Replace("/", @"\/"),
                            username,
                            pass,
                            AuthenticationTypes.Secure);
                        member = ADObject.CreateAdObject(dirEntry, domainNetbios, serverSettings);
                    }
                    else
                    {
                        if (domainCredentialDict.ContainsKey(domainNetbios))
                        {
                            var credential = domainCredentialDict[domainNetbios];
                            if (credential == null)
                                throw new Exception("No correct credentials for domain " + domainNetbios);

                            dirEntry = new DirectoryEntry("LDAP://" + dc + "/" + a.Replace("/", @"\/"),
                                credential.Username,
                                credential.Password.SecureStringToString(),
                                AuthenticationTypes.Secure);
                            member = ADObject.CreateAdObject(dirEntry, domainNetbios, serverSettings);
                        }
                        else
                        {
                            member = null;
                            var keyRing = ServiceStarter.ScanConfig.CredentialManager.GetAllCredentialsForDomain(domainNetbios);
                            var added = false;
                            foreach (var credential in keyRing.Get(CredentialFamily.ActiveDirectory))
                            {
                                try
                                {
                                    dirEntry = new DirectoryEntry("LDAP://" + dc + "/" + a.Replace("/", @"\/"),
                                        credential.Username,
                                        credential.Password.SecureStringToString(),
                                        AuthenticationTypes.Secure);
                                    member = ADObject.CreateAdObject(dirEntry, domainNetbios, serverSettings);
                                    added = true;
                                    domainCredentialDict[domainNetbios] = credential;
                                    break;
                                }
                                catch (COMException comEx)
                                {
                                    // log on failure means next try
                                    if (comEx.ErrorCode != -2147023570) throw;
                                }
                            }

                            if (!added)
                            {
                                domainCredentialDict[domainNetbios] = null;
                                throw new Exception("No correct credentials for domain " + domainNetbios);
                            }
                        }
                    }

                    if (member == null)
                        continue;

                    member.TryLoadADObjectId(conn);

                    retVal = new ObjectReference(member);

                    ObjectReference.Cache(a, retVal);

                    if (!retSet.Contains(retVal))
                        retSet.Add(retVal);
                }
                catch (COMException ex)
                {
                    // This error code is not logged; any other directory error is.
                    if (ex.ErrorCode != unchecked((int) 0x8007203a))
                        Logging.DBG(ex, "ADObject.search: Could not find relative " + a + " of object " + DistinguishedName);
                }
                catch (Exception ex)
                {
                    Logging.DBG(ex, "ADObject.search: Could not find relative " + a + " of object " + DistinguishedName);
                }
                finally
                {
                    dirEntry?.Dispose();
                }
            }

            return retSet;
        }

        /// <summary>
        /// Maps lowercased "dc=..." suffixes of scan targets to their NetBIOS domain. When both
        /// schedules contain the same suffix, the user schedule wins because it is read second.
        /// </summary>
        public static Dictionary<string, string> GetDomainAdsiToNetbios()
        {
            var domainAdsiToNetbios = new Dictionary<string, string>();
            {
                foreach (var row in ServiceStarter.ScanConfig.TsysAdsiSchedule.GetData())
                {
                    var tmp = row.ScanTarget;
                    var dcIndex = tmp.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
                    if (dcIndex >= 0)
                    {
                        tmp = tmp.Substring(dcIndex).ToLowerInvariant();
                        domainAdsiToNetbios[tmp] = row.NetbiosDomain;
                    }
                }
            }

            {
                foreach (var row in ServiceStarter.ScanConfig.TsysUserSchedule.GetData())
                {
                    var tmp = row.ScanTarget;
                    var dcIndex = tmp.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
                    if (dcIndex >= 0)
                    {
                        tmp = tmp.Substring(dcIndex).ToLowerInvariant();
                        domainAdsiToNetbios[tmp] = row.NetbiosDomain;
                    }
                }
            }
            return domainAdsiToNetbios;
        }

        /// <summary>
        /// Objects with an empty distinguished name never compare equal, not even to themselves.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            return !string.IsNullOrWhiteSpace(DistinguishedName) &&
                   DistinguishedName.Equals(((ADObject) obj).DistinguishedName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return DistinguishedName.ToLowerInvariant().GetHashCode();
        }

        private void CreateAdObject_ExtraProperties(IDbConnection conn)
        {
            // Replaces every stored extra property of the object: all are deleted first, then the
            // current set is added.
            if (objectId <= 0) return;

            foreach (var adProperty in ExtraProperties)
                adProperty.AdObjectId = objectId;

            Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "Removing old extra AD properties.");
            mAdPropertyManager.RemoveAllFromAdObjectAndSave(objectId, conn);

            Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "Saving new extra AD properties.");
            mAdPropertyManager.AddAndSave(ExtraProperties, conn);
        }

        /// <summary>
        /// Same replace-all pattern as the extra properties. An empty key list removes every stored
        /// key for the computer.
        /// </summary>
        private void CreateAdObject_BitLockerRecoveryKeys(IDbConnection conn)
        {
            if (objectId <= 0) return;

            foreach (var x in mBitLockerRecoveryKeys)
                x.AdObjectId = objectId;

            using (var dc = new DatabaseContext(conn))
            {
                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug,
                    "Removing old BitLocker recovery keys.");
                mBitLockerRecoveryKeyRepository.RemoveByAdObjectId(objectId, dc);
                
                Logging.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, "Saving new BitLocker recovery keys.");
                mBitLockerRecoveryKeyRepository.AddAndSave(mBitLockerRecoveryKeys, dc);
            }
        }
    }
}
