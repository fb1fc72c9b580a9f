using System.Data;
using System.Runtime.CompilerServices;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Infrastructure
{
    /// <summary>
    /// Contract for raw SQL operations on server configuration, helpdesk tickets, directory
    /// objects, package deployment and scan queues. Most members take an IDB helper and an open
    /// connection owned by the caller, and the implementation does not open it. GetTicket,
    /// GetDataForTicket, GetAdUserByEmail, WriteServiceStatus and IsServerDown take no connection.
    /// Several getters return object rather than a typed value, so callers must convert it and
    /// handle a database null. UpdateTsysUpdate takes a column name as a string together with its
    /// value.
    /// </summary>
    public interface ISqlRepository
    {
        /// <summary>
        /// Gets the current date sql for the sql provider being used
        /// </summary>
        string GetCurrentDateSql { get; }


        /// <summary>
        /// Gets the current date condition for the sql provider being used
        /// </summary>
        /// <param name="numberOfDaysOffset">Number of days offset</param>
        /// <returns></returns>
        string GetCurrentDateCondition(int numberOfDaysOffset);

        /// <summary>
        /// Gets the asset id for given asset unique
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="assetUnique">
        /// Asset Unique
        /// </param>
        /// <returns>
        /// Asset ID
        /// </returns>
        int GetAssetIdForAssetUnique(IDB db, string assetUnique);

        /// <summary>
        /// Get the schedule configurations for services
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing configuration records
        /// </returns>
        DataTable GetTsysConfigData(IDB db, IDbConnection connection);

        /// <summary>
        /// When the service runs in one of it's Network modes, this can be used
        /// to check if Active Directory data has been detected.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// The <see cref="InstallationMode"/>
        /// </returns>
        InstallationMode GetInstallationMode(IDB db, IDbConnection connection);

        /// <summary>
        /// Updates the installation mode
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <param name="installationMode">
        /// The corresponding <see cref="InstallationMode"/> to the installation type
        /// </param>
        void UpdateInstallationMode(IDB db, IDbConnection connection,
            InstallationMode installationMode);

        /// <summary>
        /// Count of cloud configurations in the server
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// <see cref="int"/> count of cloud configurations
        /// </returns>
        int GetCloudConfigurationCount(IDB db, IDbConnection connection);



        /// <summary>
        /// Gets service management configurations
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing service management configurations
        /// </returns>
        DataTable GetTsysUpdateData(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets the first instance of a pending warranty scan
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// <see cref="object"/>
        /// </returns>
        object GetFirstTsysWarranty(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets all server names from tblasservers
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing server name records
        /// </returns>
        DataTable GetTsysAsServers(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets tblasservers row by given server name
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name to get row by.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing server record
        /// </returns>
        DataTable GetTsysAsServer(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Gets a servers marked as mail server
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing server name records.
        /// </returns>
        DataTable GetMailServer(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets the first instance of a seen date in tblassets
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// <see cref="object"/>
        /// </returns>
        object GetFirstSeen(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets the last-modified time of the newest helpdesk ticket that does not have a specific state
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// A <see cref="System.DateTime"/>
        /// </returns>
        object GetFirstTicketDate(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets helpdesk ticket by ID
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="ticketId">
        /// Helpdesk ticket ID.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing helpdesk ticket record
        /// </returns>
        DataTable GetTicket(IDB db, int ticketId);

        /// <summary>
        /// Gets HistID of helpdesk ticket
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="ticketId">
        /// Helpdesk ticket ID.
        /// </param>
        /// <returns>
        /// HistID of helpdesk ticket
        /// </returns>
        int GetHistIdForTicket(IDB db, IDbConnection connection, int ticketId);

        /// <summary>
        /// Gets Data records for helpdesk ticket mail template
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="ticketId">
        /// Helpdesk ticket ID.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing helpdesk ticket mail template records
        /// </returns>
        DataTable GetDataForTicket(IDB db, int ticketId);

        /// <summary>
        /// Gets History records for helpdesk ticket mail template
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="ticketId">
        /// Helpdesk ticket ID.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing helpdesk ticket mail template records
        /// </returns>
        DataTable GetHistoryForTicket(IDB db, IDbConnection connection, int ticketId);

        /// <summary>
        /// Gets NoteID of helpdesk ticket
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="ticketId">
        /// Helpdesk ticket ID.
        /// </param>
        /// <returns>
        /// NoteID of helpdesk ticket
        /// </returns>
        int GetNoteIdForTicket(IDB db, IDbConnection connection, int ticketId);

        /// <summary>
        /// Gets the agent ID 
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="query">
        /// Query to run
        /// </param>
        /// <param name="dbParamsLoad">
        /// Parameters for query
        /// </param>
        /// <returns>
        /// Agent ID
        /// </returns>
        int GetAgentId(IDB db, IDbConnection connection, string query, IDbDataParameter[] dbParamsLoad);

        /// <summary>
        /// Gets package schedule IDs by server name
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing package schedule id records
        /// </returns>
        DataTable GetPackageScheduleIds(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Gets package execution IDs by server name
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing package execution id records
        /// </returns>
        DataTable GetPackageExecutionIds(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Gets AD Object Relations by object id 
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="id">
        /// Id of AD Object
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing AD Object relation records
        /// </returns>
        DataTable GetAdObjectRelations(IDB db, IDbConnection connection, int id);

        /// <summary>
        /// Gets AD Object by id 
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="id">
        /// Id of AD Object
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing AD Object records
        /// </returns>
        DataTable GetAdObject(IDB db, IDbConnection connection, int id);

        /// <summary>
        /// Gets AD Object ID 
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <param name="sAMAccountName">
        /// User name 
        /// </param>
        /// <param name="domain">
        /// Domain for user
        /// </param>
        /// <returns>
        /// AD Object ID
        /// </returns>
        int GetAdObjectId(IDB db, IDbConnection connection, string sAMAccountName, string domain);

        /// <summary>
        /// Gets AD user count by given email 
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="email">
        /// Email address.
        /// </param>
        /// <returns>
        /// AD user count
        /// </returns>
        int GetEmailAddressCount(IDB db, IDbConnection connection, string email);

        /// <summary>
        /// Gets the number of server in the tblasservers table.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <returns>
        /// Number of servers in table.
        /// </returns>
        int GetNumberOfServers(IDB db, IDbConnection connection);

        /// <summary>
        /// Sets a servers as mail server.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        void SetAsMailServer(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Inserts a package execution for given package schedule id
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="packageScheduleId">
        /// Package schedule id.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        void InsertPackageExecutionForPackageSchedule(IDB db, IDbConnection connection, int packageScheduleId, string server);

        /// <summary>
        /// Updates the package execution with given execution id
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="executionId">
        /// Execution id.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        void UpdatePackageExecution(IDB db, IDbConnection connection, int executionId, string server);

        /// <summary>
        /// Deletes old package executions
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        void DeleteOldPackageExecutions(IDB db, IDbConnection connection);

        /// <summary>
        /// Inserts an initial network interface
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="sini">
        /// <see cref="SystemInitialNetworkInterface"/> instance.
        /// </param>
        /// <param name="enabledForAssetRadar">
        /// A flag which determines if Asset Radar is enabled
        /// </param>
        void InsertInitialNetworkInterface(IDB db, IDbConnection connection, SystemInitialNetworkInterface sini, bool enabledForAssetRadar);

        /// <summary>
        /// Updates a asserver record
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <param name="isDomain">
        /// Flag indicating if this server is in a domain.
        /// </param>
        /// <param name="currentUser">
        /// The current user.
        /// </param>
        /// <param name="currentDomain">
        /// The current domain.
        /// </param>
        /// <param name="currentDnsDomain">
        /// The current DNS domain.
        /// </param>
        /// <param name="startIp">
        /// Start IP.
        /// </param>
        /// <param name="endIp">
        /// End IP.
        /// </param>
        /// <param name="serviceVersion">
        /// Current service version.
        /// </param>
        void UpdateAsServer(IDB db, IDbConnection connection, string server, bool isDomain, string currentUser,
                            string currentDomain, string currentDnsDomain, string startIp, string endIp, string serviceVersion);

        /// <summary>
        /// Inserts an asserver record.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <param name="serviceVersion">
        /// Current service version.
        /// </param>
        /// <param name="concurrentThreads">
        /// The concurrent threads.
        /// </param>
        /// <param name="ipScanThreads">
        /// The IP scan threads.
        /// </param>
        /// <param name="maxDeploymentThreads">
        /// Max amount of deployment threads.
        /// </param>
        /// <param name="isMailServer">
        /// Determines if server will be a mailserver.
        /// </param>
        void InsertAsServer(IDB db, IDbConnection connection, string server, string serviceVersion,
            int concurrentThreads, int ipScanThreads, int maxDeploymentThreads, bool isMailServer, AssetRadarMode assetRadarMode);

        /// <summary>
        /// Inserts an asserver record.
        /// </summary>
        /// <param name="instance">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <param name="serviceVersion">
        /// Current service version.
        /// </param>
        /// <param name="concurrentThreads">
        /// The concurrent threads.
        /// </param>
        /// <param name="ipScanThreads">
        /// The IP scan threads.
        /// </param>
        /// <param name="isDomain">
        /// Flag indicating if this server is in a domain.
        /// </param>
        /// <param name="currentUser">
        /// The current user.
        /// </param>
        /// <param name="currentDomain">
        /// The current domain.
        /// </param>
        /// <param name="currentDnsDomain">
        /// The current DNS domain.
        /// </param>
        /// <param name="startIp">
        /// Start IP.
        /// </param>
        /// <param name="endIp">
        /// End IP.
        /// </param>
        void InsertAsServer(
            IDB instance,
            IDbConnection connection,
            string server,
            string serviceVersion,
            int concurrentThreads,
            int ipScanThreads,
            bool isDomain,
            string currentUser,
            string currentDomain,
            string currentDnsDomain,
            string startIp,
            string endIp,
            AssetRadarMode assetRadarMode,
            bool enableAssetRecognition);

        /// <summary>
        /// Inserts a default location row for IP address range
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="startIp">
        /// Start IP.
        /// </param>
        /// <param name="endIp">
        /// End IP.
        /// </param>
        /// <param name="location">
        /// Location name.
        /// </param>
        void InsertDefaultIpLocation(IDB db, IDbConnection connection, string startIp, string endIp, string location);

        /// <summary>
        /// Inserts a default mail config row for IP address range.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        void InsertDefaultMailConfig(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Updates the server name of a server in the tables tblTSysConfig, tblASservers and tblAssets.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="oldName">
        /// The old name.
        /// </param>
        /// <param name="newName">
        /// The new name.
        /// </param>
        void RenameServer(IDB db, IDbConnection connection, string oldName, string newName);

        /// <summary>
        /// Inserts the tsysUpdate.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        void InsertTsysUpdate(IDB db, IDbConnection connection);

        /// <summary>
        /// Updates a value in a column of the tsysupdate
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="column">
        /// The column.
        /// </param>
        /// <param name="value">
        /// The new value for a column of the specific row.
        /// </param>
        void UpdateTsysUpdate(IDB db, IDbConnection connection, string column, object value);

        /// <summary>
        /// Updates the tsysconfig version and lspushversion columns.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <param name="schemaVersion">
        /// Schema version to set.
        /// </param>
        /// <param name="lspushversion">
        /// Push version to set.
        /// </param>
        void UpdateTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion, string lspushversion);

        /// <summary>
        /// Updates the tsysconfig version, lspushversion and licensekey columns
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        /// <param name="schemaVersion">
        /// Schema version to set.
        /// </param>
        /// <param name="lspushversion">
        /// Push version to set.
        /// </param>
        /// <param name="licenseKey">
        /// License key to set.
        /// </param>
        void UpdateServiceOnlyTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion, string lspushversion, string licenseKey);

        /// <summary>
        /// Updates the action path of the tsysconfig using the fileshare
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        void UpdateActionPath(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Updates the default packageshare using the fileshare
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name.
        /// </param>
        void UpdateDefaultPackageShare(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Updates the last updated datetime to now in tblTSysConfig
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        void UpdateTsysConfigUpdateDate(IDB db, IDbConnection connection);

        /// <summary>
        /// Updates the last updated datetime to now in tblasservers
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        void UpdateAsServersUpdateDate(IDB db, IDbConnection connection);

        /// <summary>
        /// Clears the assets in the queue for the given server name
        /// </summary>
        /// <param name="db">
        /// Database communication helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="server">
        /// Server name for which queue needs to be cleared.
        /// </param>
        void ClearQueueForServer(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Gets the sAMAccountName column
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <returns>
        /// Returns first sAMAccountName column found in Ad computer, groups, ou or users table
        /// </returns>
        object GetSadduserColumn(IDB db, IDbConnection connection);

        /// <summary>
        /// Gets all users with given email
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="email">
        /// Email address
        /// </param>
        /// <returns>
        /// <see cref="DataTable"/> containing AD user records.
        /// </returns>
        DataTable GetAdUserByEmail(IDB db, string email);

        /// <summary>
        /// Adds TSys column to tblasservers
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="connection">Open database connection.</param>
        void AddMissingTSysASServersDisabledADColumns(IDB db, IDbConnection connection);

        /// <summary>
        /// Inserts default groups and group types which are not installed.
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="connection">Open database connection.</param>
        void InsertMissingDefaultGroups(IDB db, IDbConnection connection);

        /// <summary>
        /// Inserts the missing columns into tblAssetsCustom
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="connection">Open database connection.</param>
        void InsertMissingTblAssetCustom(IDB db, IDbConnection connection);

        /// <summary>
        /// Removes all users from tblad_ou_users where the sAMAccountName is empty. This
        /// is needed because older service version didn't filter them out.
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="connection">Open database connection.</param>
        void DeleteEmptyOUUsers(IDB db, IDbConnection connection);

        /// <summary>
        /// Removes all scans from tblcurrentscans that are based on the given server and that
        /// returned no results for the configured wait period.
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="connection">Open database connection.</param>
        /// <param name="server">Server.</param>
        void RemoveOldCurrentScans(IDB db, IDbConnection connection, string server);

        /// <summary>
        /// Writes the current status of the running service to the database.
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="server">Server name.</param>
        /// <param name="totalProcessed">Amount of processed ips.</param>
        void WriteServiceStatus(IDB db, string server, long totalProcessed);

        /// <summary>
        /// Checks if other servers are down/dead.
        /// </summary>
        /// <param name="db">DB Helper instance.</param>
        /// <param name="server">Server name.</param>
        /// <returns>If other servers are down.</returns>
        bool IsServerDown(IDB db, string server);

        /// <summary>
        /// Updates the last scanned date of an AD object.
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <param name="id">
        /// Id of AD Object
        /// </param>
        void UpdateAdObjectLastScanned(
            IDB db, IDbConnection connection, int id);

        /// <summary>
        /// Updates username and domain for an AD Object
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="id">
        /// Id of AD Object
        /// </param>
        /// <param name="userName">
        /// New username
        /// </param>
        /// <param name="domain">
        /// New domain
        /// </param>
        void UpdateAdObjectId(IDB db, IDbConnection connection, int id, string userName, string domain);

        /// <summary>
        /// Delete AD Object relation
        /// </summary>
        /// <param name="db">
        /// DB Helper instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        /// <param name="parentId">
        /// Parent id of AD Object relation
        /// </param>
        /// <param name="childId">
        /// Child id of AD Object relation
        /// </param>
        void DeleteAdObjectRelation(
            IDB db, IDbConnection connection, int parentId, int childId);

        /// <summary>
        /// Inserts New AD Object relation
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="parentId">
        /// Parent id of AD Object relation
        /// </param>
        /// <param name="childId">
        /// Child id of AD Object relation
        /// </param>
        void InsertAdObjectRelation(
            IDB db,
            IDbConnection connection,
            int parentId,
            int childId);

        /// <summary>
        /// Sets AD Object for AD computer
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="objectId">
        /// Object ID.
        /// </param>
        /// <param name="assetId">
        /// Asset ID.
        /// </param>
        void SetAdObjectForAdComputer(IDB db, IDbConnection connection, int objectId, int assetId);

        /// <summary>
        /// Sets the email for AD User
        /// </summary>
        /// <param name="db">
        /// DB Helper instance.
        /// </param>
        /// <param name="connection">
        /// Open database connection.
        /// </param>
        /// <param name="email">
        /// Email for AD user.
        /// </param>
        /// <param name="userId">
        /// User ID.
        /// </param>
        void SetEmailForUser(IDB db, IDbConnection connection, string email, int userId);

        /// <summary>
        /// Truncate device recognition
        /// </summary>
        /// <param name="db">
        /// Helper db instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        void TruncateDeviceRecognition(IDB db, IDbConnection connection);

        /// <summary>
        /// Truncate Asset Radar recognition queue
        /// </summary>
        /// <param name="db">
        /// Helper db instance
        /// </param>
        /// <param name="connection">
        /// Open database connection
        /// </param>
        void TruncateRecognitionQueue(IDB db, IDbConnection connection);
    }
}
