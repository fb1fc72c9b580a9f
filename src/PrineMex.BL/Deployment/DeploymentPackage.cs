using Ralvorix.Scanning;
using PrineMex.Utilities.BaseClasses;
using System;
using System.Collections.Generic;
using System.Security;

namespace PrineMex.BL.Deployment
{
    /// <summary>
    /// Container for the properties of a deployment package
    /// </summary>
    public class DeploymentPackage
    {
        #region Constructors

        /// <summary>
        /// Copy constructor for DeploymentPackage that accepts an instance of DeploymentPackage
        /// </summary>
        /// <param name="preDeploymentPackage">Supplied instance of DeploymentPackage, which will be copied into the newly constructed one</param>
        public DeploymentPackage(DeploymentPackage preDeploymentPackage)
            : this(preDeploymentPackage.PackageScheduleID, preDeploymentPackage.LinkType, preDeploymentPackage.ScheduleID, preDeploymentPackage.LastRun,
                    preDeploymentPackage.PackageID, preDeploymentPackage.Reportquery, preDeploymentPackage.AssetGroupID, preDeploymentPackage.StartTime,
                    preDeploymentPackage.WeekDays, preDeploymentPackage.MonthDays, preDeploymentPackage.Interval, preDeploymentPackage.Timeout,
                    preDeploymentPackage.Rescan, preDeploymentPackage.RunNow, preDeploymentPackage.IsDynamic, preDeploymentPackage.IsVisible,
                    preDeploymentPackage.PackageName, preDeploymentPackage.ScheduleName, preDeploymentPackage.Guid, preDeploymentPackage.Executor,
                    preDeploymentPackage.ShutDown, preDeploymentPackage.ShutDownTime, preDeploymentPackage.Destination, preDeploymentPackage.WakeOnLan,
                    preDeploymentPackage.WakeOnLanTime, preDeploymentPackage.WakeOnLanEndTime, preDeploymentPackage.WakeOnLanSend, preDeploymentPackage.ReportParams,
                    preDeploymentPackage.Filters, preDeploymentPackage.DeployAfterScan, preDeploymentPackage.RetryTime, preDeploymentPackage.RetryDate, 
                    preDeploymentPackage.RetryEndDate, preDeploymentPackage.ExecutionMode, preDeploymentPackage.AssetID, preDeploymentPackage.Loops,
                    preDeploymentPackage.ThisAsset, preDeploymentPackage.UserName, preDeploymentPackage.DomainName, preDeploymentPackage.SharePath, 
                    preDeploymentPackage.Version, preDeploymentPackage.Password, preDeploymentPackage.CredShowName, preDeploymentPackage.ShareUserName, 
                    preDeploymentPackage.StepCount, preDeploymentPackage.RegState, preDeploymentPackage.RegStartMode, preDeploymentPackage.ScheduleState, 
                    preDeploymentPackage.ScheduleStartMode, preDeploymentPackage.HasChanged, preDeploymentPackage.AssetCount, preDeploymentPackage.OtherAssetCount, preDeploymentPackage.CommandDic)
        {
        }

        /// <summary>
        /// Constructor for an empty DeploymentPackage
        /// </summary>
        public DeploymentPackage()
        { }


        /// <summary>
        /// Constructor for DeploymentPackage that accepts several properties as individual parameters
        /// </summary>
        /// <param name="packageScheduleID">package schedule id</param>
        /// <param name="linkType">link type</param>
        /// <param name="scheduleID">schedule id</param>
        /// <param name="lastRun">last run</param>
        /// <param name="packageID">package id</param>
        /// <param name="reportquery">report query</param>
        /// <param name="assetGroupID">asset group id</param>
        /// <param name="startTime">start time</param>
        /// <param name="weekDays">week days</param>
        /// <param name="monthDays">month days</param>
        /// <param name="interval">interval</param>
        /// <param name="timeout">timeout</param>
        /// <param name="rescan">rescan</param>
        /// <param name="runNow">run now</param>
        /// <param name="isDynamic">is dynamic</param>
        /// <param name="isVisible">is visible</param>
        /// <param name="packageName">package name</param>
        /// <param name="scheduleName">schedule name</param>
        /// <param name="guid">package guid</param>
        /// <param name="executor">executor</param>
        /// <param name="shutdown">shutdown</param>
        /// <param name="shutdowntime">shutdown time</param>
        /// <param name="destination">destination</param>
        /// <param name="wakeonlan">wake on lan</param>
        /// <param name="wakeonlantime">wake on lan time</param>
        /// <param name="wakeonlanendtime">wake on lan enddate</param>
        /// <param name="wakeonlansend">wake on lan send</param>
        /// <param name="reportparams">report params</param>
        /// <param name="filters">filters</param>
        /// <param name="deployafterscan">deploy after scan</param>
        /// <param name="retrytime">retry time</param>
        /// <param name="retrydate">retry date</param>
        /// <param name="retryenddate">retry end date</param>
        /// <param name="executionMode">execution mode</param>
        /// <param name="assetid"> Asset ID </param>
        /// <param name="loops">Loops</param>
        /// <param name="thisAsset">Instance of the package executing asset</param>
        /// <param name="userName">package authentication username</param>
        /// <param name="domainName">package authentication domain</param>
        /// <param name="sharePath">package authentication share path</param>
        /// <param name="version">export config version number</param>
        /// <param name="password">package authentication password</param>
        /// <param name="credShowName">package authentication credentials short name</param>
        /// <param name="shareUserName">package compete username on share</param>
        /// <param name="stepCount">command count</param>
        /// <param name="regState">Package registration configurationstate value on db</param>
        /// <param name="regStartMode">Package registration startmode value on db</param>
        /// <param name="scheduleState">Package schedule configurationstate value on db</param>
        /// <param name="scheduleStartMode">Package schedule  startmode value on db</param>
        /// <param name="haschanged">Package changed state</param>
        /// <param name="assetcount">Package asset count</param>
        /// <param name="otherassetcount">Package other asset count</param>
        /// <param name="commanddic">Package Commands</param>
        public DeploymentPackage(int packageScheduleID, int linkType, int scheduleID, DateTime lastRun,
            int packageID, string reportquery, int assetGroupID, long startTime, byte weekDays, int monthDays, long interval, int timeout,
            bool rescan, bool runNow, bool isDynamic, bool isVisible,
            string packageName,
            string scheduleName, string guid, string executor, int shutdown, int shutdowntime, string destination,
            bool wakeonlan, int wakeonlantime, DateTime wakeonlanendtime, bool wakeonlansend, string reportparams, string filters,
            bool deployafterscan, int retrytime, DateTime retrydate, DateTime retryenddate, ExecutionMode executionMode, int assetid, int loops, IAsset thisAsset,
            string userName, string domainName, string sharePath, string version, SecureString password, string credShowName, string shareUserName, int stepCount,
            string regState, string regStartMode, string scheduleState, string scheduleStartMode, bool haschanged, int assetcount, int otherassetcount, Dictionary<int, string> commanddic)
        {
            // set object property values from constructor argument values 
            PackageScheduleID = packageScheduleID;
            // The constructor only stores each argument in its backing field, and no setter checks
            // or derives anything, so the order of these assignments has no effect. Filters,
            // RetryTime and other values can sit anywhere in the list without changing the result.
            LinkType = linkType;
            ScheduleID = scheduleID;
            LastRun = lastRun;
            PackageID = packageID;
            // Report query, report parameters and filters are stored exactly as given. An empty
            // string and null stay distinct, and nothing here parses or validates them.
            Reportquery = reportquery;
            Filters = filters;
            AssetGroupID = assetGroupID;
            StartTime = startTime;
            WeekDays = weekDays;
            MonthDays = monthDays;
            Interval = interval;
            Timeout = timeout;
            Rescan = rescan;
            RunNow = runNow;
            IsDynamic = isDynamic;
            IsVisible = isVisible;
            PackageName = packageName;
            ScheduleName = scheduleName;
            Guid = guid;
            Executor = executor;
            ShutDown = shutdown;
            ShutDownTime = shutdowntime;
            Destination = destination;
            WakeOnLan = wakeonlan;
            WakeOnLanTime = wakeonlantime;
            WakeOnLanEndTime = wakeonlanendtime;
            WakeOnLanSend = wakeonlansend;
            ReportParams = reportparams;
            DeployAfterScan = deployafterscan;
            RetryDate = retrydate;
            RetryEndDate = retryenddate;
            ExecutionMode = executionMode;
            AssetID = assetid;
            Loops = loops;
            // ThisAsset, Password and CommandDic are reference types, so only the reference is
            // stored. The copy constructor passes the source's references straight through, so the
            // source and the copy share the same asset, SecureString and dictionary. Disposing the
            // SecureString or editing the dictionary through either object shows up in both.
            ThisAsset = thisAsset;
            UserName = userName;
            DomainName = domainName;
            SharePath = sharePath;
            Version = version;
            // The password is kept as the SecureString instance the caller gave. This class never
            // copies, disposes or makes it read-only, so its lifetime stays with whoever created
            // it.
            Password = password;
            CredShowName = credShowName;
            ShareUserName = shareUserName;
            StepCount = stepCount;
            RetryTime = retrytime;
            RegState = regState;
            RegStartMode = regStartMode;
            ScheduleState = scheduleState;
            ScheduleStartMode = scheduleStartMode;
            HasChanged = haschanged;
            AssetCount = assetcount;
            OtherAssetCount = otherassetcount;
            // Fullname has no constructor parameter. A package built by either constructor,
            // including the copy constructor, leaves Fullname as null until the property is set
            // directly.
            CommandDic = commanddic;
        }


        #endregion


        /// <summary>
        /// Every property below is a plain field wrapper with no validation. A package built with
        /// the parameterless constructor holds zero for numbers, false for flags, null for strings
        /// and references, and DateTime.MinValue for dates.
        /// </summary>
        private int _loops;

        /// <summary>
        /// Amount of times a package has executed
        /// </summary>
        public int Loops
        {
            // Loops is not incremented anywhere in this class. Any count kept here depends on
            // callers setting it.
            get { return _loops; }
            set { _loops = value; }
        }

        private ExecutionMode _executionMode;

        /// <summary>
        /// Package execution mode
        /// </summary>
        public ExecutionMode ExecutionMode
        {
            // ExecutionMode is an enum, so its default value is the member with value zero when
            // the empty constructor is used.
            get { return _executionMode; }
            set { _executionMode = value; }
        }

        private int _assetID;

        /// <summary>
        /// Package asset id
        /// </summary>
        public int AssetID
        {
            get { return _assetID; }
            set { _assetID = value; }
        }

        private int _timeout;

        /// <summary>
        /// Package timeout after execution
        /// </summary>
        public int Timeout
        {
            // The setter accepts zero and negative values as given. No unit or range is enforced
            // in this class.
            get { return _timeout; }
            set { _timeout = value; }
        }

        private int _linkType;

        /// <summary>
        /// Package link type
        /// </summary>
        public int LinkType
        {
            get { return _linkType; }
            set { _linkType = value; }
        }

        private int _shutDown;

        /// <summary>
        /// Package shutdown
        /// </summary>
        public int ShutDown
        {
            // ShutDown is stored as an int, not a flag. Its meaning and valid values come from
            // whoever reads it, and any integer is accepted here.
            get { return _shutDown; }
            set { _shutDown = value; }
        }

        private int _packageID;

        /// <summary>
        /// Package ID
        /// </summary>
        public int PackageID
        {
            get { return _packageID; }
            set { _packageID = value; }
        }

        private int _stepCount;

        /// <summary>
        /// Package number of execution steps
        /// </summary>
        public int StepCount
        {
            // StepCount is stored on its own and is not derived from CommandDic. The two can
            // disagree; for example, StepCount 3 can sit beside a dictionary with 2 entries.
            get { return _stepCount; }
            set { _stepCount = value; }
        }

        private int _monthDays;

        /// <summary>
        /// Package days of month
        /// </summary>
        public int MonthDays
        {
            get { return _monthDays; }
            set { _monthDays = value; }
        }

        private int _scheduleID;

        /// <summary>
        /// Package schedule ID
        /// </summary>
        public int ScheduleID
        {
            get { return _scheduleID; }
            set { _scheduleID = value; }
        }

        private int _retryTime;

        /// <summary>
        /// Package retry time
        /// </summary>
        public int RetryTime
        {
            get { return _retryTime; }
            set { _retryTime = value; }
        }

        private int _shutdownTime;

        /// <summary>
        /// Package shutdown time
        /// </summary>
        public int ShutDownTime
        {
            // Shutdown time and wake-on-LAN time are ints with no unit applied here. The
            // wake-on-LAN end time, by contrast, is a DateTime, so the start and end of that
            // window use different types.
            get { return _shutdownTime; }
            set { _shutdownTime = value; }
        }

        private int _assetGroupID;

        /// <summary>
        /// Package asset group ID
        /// </summary>
        public int AssetGroupID
        {
            get { return _assetGroupID; }
            set { _assetGroupID = value; }
        }

        private int _wakeOnLanTime;

        /// <summary>
        /// Package wake on lan time
        /// </summary>
        public int WakeOnLanTime
        {
            get { return _wakeOnLanTime; }
            set { _wakeOnLanTime = value; }
        }

        private int _packageScheduleID;

        /// <summary>
        /// Package schedule link ID
        /// </summary>
        public int PackageScheduleID
        {
            get { return _packageScheduleID; }
            set { _packageScheduleID = value; }
        }

        private DateTime _lastRun;

        /// <summary>
        /// Package last execution date
        /// </summary>
        public DateTime LastRun
        {
            // Dates are stored as given, with no Kind conversion. An unset date reads as
            // DateTime.MinValue rather than null, so callers that test for "never run" have to
            // compare against that value.
            get { return _lastRun; }
            set { _lastRun = value; }
        }

        private DateTime _retryDate;

        /// <summary>
        /// Package retry date
        /// </summary>
        public DateTime RetryDate
        {
            get { return _retryDate; }
            set { _retryDate = value; }
        }

        private DateTime _retryEnd;

        /// <summary>
        /// Package retry end date
        /// </summary>
        public DateTime RetryEndDate
        {
            // No check keeps RetryEndDate after RetryDate. An end earlier than the start is stored
            // unchanged.
            get { return _retryEnd; }
            set { _retryEnd = value; }
        }

        private DateTime _wakeOnLanEnd;

        /// <summary>
        /// Package wake on lan end
        /// </summary>
        public DateTime WakeOnLanEndTime
        {
            get { return _wakeOnLanEnd; }
            set { _wakeOnLanEnd = value; }
        }

        private string _guid;

        /// <summary>
        /// Package global unique ID
        /// </summary>
        public string Guid
        {
            // Guid is a string, not System.Guid, so no format is enforced. Any text, empty or null
            // is accepted.
            get { return _guid; }
            set { _guid = value; }
        }

        private string _version;

        /// <summary>
        /// Package version
        /// </summary>
        public string Version
        {
            // Version is free text. It is never parsed or compared in this class.
            get { return _version; }
            set { _version = value; }
        }

        private string _filters;

        /// <summary>
        /// Package filters
        /// </summary>
        public string Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        private string _agentUserName;

        /// <summary>
        /// Package Executor
        /// </summary>
        public string Executor
        {
            // Executor reads and writes the field _agentUserName. Renaming either one must keep
            // the two tied together.
            get { return _agentUserName; }
            set { _agentUserName = value; }
        }

        private string _userName;

        /// <summary>
        /// Package Shared folder username
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private SecureString _password;

        /// <summary>
        /// Package Shared folder password
        /// </summary>
        public SecureString Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _fullname;

        /// <summary>
        /// user fullname
        /// </summary>
        public string Fullname
        {
            // Fullname belongs to this class but is not carried by either constructor, so copies
            // never include it.
            get { return _fullname; }
            set { _fullname = value; }
        }

        private string _sharePath;

        /// <summary>
        /// Package Shared folder UNC path
        /// </summary>
        public string SharePath
        {
            // SharePath, UserName, DomainName and ShareUserName are stored independently.
            // ShareUserName is not built from DomainName and UserName here, so changing one does
            // not update the others.
            get { return _sharePath; }
            set { _sharePath = value; }
        }

        private string _domainName;

        /// <summary>
        /// Package Shared folder Domain Name
        /// </summary>
        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        private string _reportquery;

        /// <summary>
        /// Package deployment report query
        /// </summary>
        public string Reportquery
        {
            get { return _reportquery; }
            set { _reportquery = value; }
        }

        private string _packageName;

        /// <summary>
        /// Package name
        /// </summary>
        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        private string _destination;

        /// <summary>
        /// Package shutdown destination
        /// </summary>
        public string Destination
        {
            // Destination is a free string with no format check.
            get { return _destination; }
            set { _destination = value; }
        }

        private string _scheduleName;

        /// <summary>
        /// Package schedule name
        /// </summary>
        public string ScheduleName
        {
            get { return _scheduleName; }
            set { _scheduleName = value; }
        }

        private string _reportparams;

        /// <summary>
        /// Package deployment report query params
        /// </summary>
        public string ReportParams
        {
            get { return _reportparams; }
            set { _reportparams = value; }
        }

        private string _credShowName;

        /// <summary>
        /// Package Shared folder credentials showname
        /// </summary>
        public string CredShowName
        {
            get { return _credShowName; }
            set { _credShowName = value; }
        }

        private string _shareUserName;

        /// <summary>
        /// Package complete username on the shared folder
        /// </summary>
        public string ShareUserName
        {
            get { return _shareUserName; }
            set { _shareUserName = value; }
        }

        private string _regState;

        /// <summary>
        /// Package registration configurationstate value on db
        /// </summary>
        public string RegState
        {
            get { return _regState; }
            set { _regState = value; }
        }

        private string _regStartMode;

        /// <summary>
        /// Package registration startmode value on db
        /// </summary>
        public string RegStartMode
        {
            get { return _regStartMode; }
            set { _regStartMode = value; }
        }

        private string _scheduleState;

        /// <summary>
        /// Package schedule configurationstate value on db
        /// </summary>
        public string ScheduleState
        {
            get { return _scheduleState; }
            set { _scheduleState = value; }
        }

        private string _scheduleStartMode;

        /// <summary>
        /// Package schedule  startmode value on db
        /// </summary>
        public string ScheduleStartMode
        {
            get { return _scheduleStartMode; }
            set { _scheduleStartMode = value; }
        }

        private bool _rescan;

        /// <summary>
        /// Should this pack  do a forced asset rescan?
        /// </summary>
        public bool Rescan
        {
            get { return _rescan; }
            set { _rescan = value; }
        }

        private bool _runNow;

        /// <summary>
        /// Should this pack only run this time if available (then disable)
        /// </summary>
        public bool RunNow
        {
            // RunNow is only a stored flag. Nothing in this class disables it after a run.
            get { return _runNow; }
            set { _runNow = value; }
        }

        private bool _isDynamic;

        /// <summary>
        /// Should this pack be subjected to growing List
        /// </summary>
        public bool IsDynamic
        {
            // IsDynamic is a stored flag only. This class does not grow or refresh any asset list.
            get { return _isDynamic; }
            set { _isDynamic = value; }
        }


        private bool _isVisible;

        /// <summary>
        /// package xml visible node present
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        private bool _wakeOnLan;

        /// <summary>
        /// Package wake on lan task creation option
        /// </summary>
        public bool WakeOnLan
        {
            get { return _wakeOnLan; }
            set { _wakeOnLan = value; }
        }

        private bool _hasChanged;

        /// <summary>
        /// Package changed state
        /// </summary>
        public bool HasChanged
        {
            // HasChanged is never set automatically when another property changes. Callers must
            // set it themselves.
            get { return _hasChanged; }
            set { _hasChanged = value; }
        }

        private bool _wakeOnLanSend;

        /// <summary>
        /// Package wake on lan send packets
        /// </summary>
        public bool WakeOnLanSend
        {
            get { return _wakeOnLanSend; }
            set { _wakeOnLanSend = value; }
        }

        private bool _deployAfterScan;

        /// <summary>
        /// Package deploy after scan setting
        /// </summary>
        public bool DeployAfterScan
        {
            get { return _deployAfterScan; }
            set { _deployAfterScan = value; }
        }

        private IAsset _thisAsset;

        /// <summary>
        /// Instance of the package executing asset
        /// </summary>
        public IAsset ThisAsset
        {
            // ThisAsset can be null, as it is after the empty constructor. Code that reads it must
            // allow for that.
            get { return _thisAsset; }
            set { _thisAsset = value; }
        }

        private int _assetCount;

        /// <summary>
        /// Counts the Amount of matching assets
        /// </summary>
        public int AssetCount
        {
            // AssetCount and OtherAssetCount are independent values. No sum or limit links them to
            // each other or to the asset group.
            get { return _assetCount; }
            set { _assetCount = value; }
        }

        private int _otherAssetCount;

        /// <summary>
        /// Amount of assets that were not deployed
        /// </summary>
        public int OtherAssetCount
        {
            get { return _otherAssetCount; }
            set { _otherAssetCount = value; }
        }

        private long _interval;

        /// <summary>
        /// server schedule by time interval
        /// </summary>
        public long Interval
        {
            // Interval and StartTime are long, so they hold values beyond int range. No unit is
            // applied here.
            get { return _interval; }
            set { _interval = value; }
        }
        private long _starttime;

        /// <summary>
        /// Package Start Time
        /// </summary>
        public long StartTime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }

        private byte _weekDays;

        /// <summary>
        /// server schedule by week day
        /// </summary>
        public byte WeekDays
        {

            // WeekDays is a byte, so it can only hold values from 0 to 255. Wider values must be
            // narrowed before they are assigned.
            get { return _weekDays; }
            set { _weekDays = value; }
        }

        private Dictionary<int, string> _commandDic;

        /// <summary>
        /// package Commands
        /// </summary>
        public Dictionary<int, string> CommandDic
        {
            // The setter stores the dictionary reference as passed, which may be null. The getter
            // hands out that same instance, so callers can change the package's commands through
            // it.
            get { return _commandDic; }
            set { _commandDic = value; }
        }
    }
    /// <summary>
    /// Share details kept apart from DeploymentPackage. Here the password is a plain string rather
    /// than a SecureString, and the class has no constructor beyond the default.
    /// </summary>
    public class PackageShare
    {
        private string _path;
        private string _username;
        private string _password;
        /// <summary>
        /// The field is nullable, so a share with no hash reads as null, which is different from a
        /// hash of zero.
        /// </summary>
        private int? _encryptionhash;

        /// <summary>
        /// Share path
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// Share Username
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Share Password
        /// </summary>
        public string Password
        {
            // The password is held and returned as an ordinary managed string, unlike
            // DeploymentPackage.Password.
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Share EncryptionHash key
        /// </summary>
        public int? EncryptionHash
        {
            // Null means no hash was set. Callers must check HasValue before using the number.
            get { return _encryptionhash; }
            set { _encryptionhash = value; }
        }

    }
}
