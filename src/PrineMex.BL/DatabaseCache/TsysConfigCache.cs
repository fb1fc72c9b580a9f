/*
 * Caches the tsysConfig table and exposes its first row through Config as an ITsysConfigCachedRow.
 * CreateData reads ten columns through the Utils DBNull helpers into a TsysConfigCachedRow. That
 * row's values are fixed at construction, except LatestLsAgentClientVersion, which has a public
 * setter. Other caches read settings from here; for example, TsysCredentialsCache takes
 * RenameWorkgroupCredential when it builds each credential.
 */
using System.Data;
using System.Linq;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Domain.Enums;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysConfigCache : CaseInsensitiveSimpleDataCache<ITsysConfigCachedRow>
    {
        public TsysConfigCache()
        {
        }

        /// <summary>
        /// Returns the first cached row, or null when tsysConfig gave no rows, since FirstOrDefault
        /// returns the default of an interface type. Callers that dereference the result directly,
        /// as TsysCredentialsCache does, need at least one row. The property is virtual, so a
        /// subclass can supply its own row.
        /// </summary>
        public virtual ITsysConfigCachedRow Config
        {
            get
            {
                return GetData().FirstOrDefault();
            }
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // The query has no server filter, so the cache holds every tsysConfig row and Config
            // takes the first one GetData yields.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysConfig");
        }

        protected override ITsysConfigCachedRow CreateData(DataRow data)
        {
            // Arguments follow the constructor's parameter order, and serverName becomes the row
            // ID. schemaVersion and installationMode go through the generic FixDbNull rather than
            // FixDbNullInt, and installationMode is read straight into the InstallationMode enum.
            return new TsysConfigCachedRow(Utils.FixDbNull<string>(data["serverName"]), Utils.FixDbNull<bool>(data["doNotShrinkLogFiles"]), Utils.FixDbNullInt(data["wolPort"]), Utils.FixDbNull<string>(data["latestLsPushVersion"]), Utils.FixDbNull<string>(data["latestLsAgentClientVersion"]), Utils.FixDbNull<bool>(data["renameWorkgroupCredential"]), Utils.FixDbNull<bool>(data["firstRun"]), Utils.FixDbNull<string>(data["assetState"]), Utils.FixDbNull<int>(data["schemaVersion"]), Utils.FixDbNull<InstallationMode>(data["installationMode"]));
        }
    }

    public class TsysConfigCachedRow : ITsysConfigCachedRow, ICachedData<string>
    {
        private string id;
        private bool doNotShrinkLogFiles;
        private int wolPort;
        private string latestLsPushVersion;
        private string latestLsAgentClientVersion;
        private bool renameWorkgroupCredential;
        /// <summary>
        /// These four fields are readonly. Of the fields above, only latestLsAgentClientVersion can
        /// change after construction, through its public property setter.
        /// </summary>
        private readonly bool firstRun;
        private readonly string assetState;
        private readonly int schemaVersion;
        private readonly InstallationMode installationMode;

        public TsysConfigCachedRow(string id, bool doNotShrinkLogFiles, int wolPort, string latestLsPushVersion, string latestLsAgentClientVersion, bool renameWorkgroupCredential, bool firstRun, string assetState, int schemaVersion, InstallationMode installationMode)
        {
            SetId(id);
            SetDoNotShrinkLogFiles(doNotShrinkLogFiles);
            SetWolPort(wolPort);
            SetLatestLsPushVersion(latestLsPushVersion);
            // Assigned through the public property rather than a private setter; other code can
            // use the same path to replace the value after loading.
            LatestLsAgentClientVersion = latestLsAgentClientVersion;
            SetRenameWorkgroupCredential(renameWorkgroupCredential);
            this.firstRun = firstRun;
            this.assetState = assetState;
            this.schemaVersion = schemaVersion;
            this.installationMode = installationMode;
        }

        #region ICachedData<string> Members

        public string ID
        {
            get
            {
                return id;
            }
        }

        private void SetId(string value)
        {
            id = value;
        }

        #endregion

        public bool DoNotShrinkLogFiles
        {
            get
            {
                return doNotShrinkLogFiles;
            }
        }

        private void SetDoNotShrinkLogFiles(bool value)
        {
            doNotShrinkLogFiles = value;
        }

        public int WolPort
        {
            get
            {
                return wolPort;
            }
        }

        private void SetWolPort(int value)
        {
            wolPort = value;
        }

        public string LatestLsPushVersion
        {
            get
            {
                return latestLsPushVersion;
            }
        }

        private void SetLatestLsPushVersion(string value)
        {
            latestLsPushVersion = value;
        }

        public string LatestLsAgentClientVersion
        {
            get
            {
                return latestLsAgentClientVersion;
            }
            set
            {
                latestLsAgentClientVersion = value;
            }
        }

        public bool RenameWorkgroupCredential
        {
            get
            {
                return renameWorkgroupCredential;
            }
        }

        private void SetRenameWorkgroupCredential(bool value)
        {
            renameWorkgroupCredential = value;
        }

        /// <summary>
        /// Virtual, so a subclass can report a first-run value that differs from the stored column.
        /// </summary>
        public virtual bool FirstRun
        {
            get
            {
                return firstRun;
            }
        }

        public string AssetState
        {
            get
            {
                return assetState;
            }
        }

        public int SchemaVersion
        {
            get
            {
                return schemaVersion;
            }
        }

        public InstallationMode InstallationMode
        {
            get
            {
                return installationMode;
            }
        }
    }
}
