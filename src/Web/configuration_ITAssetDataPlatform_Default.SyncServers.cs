/*
 * Holds a cloud connector configuration and its scanning servers, and derives three flags from
 * them that are recomputed on each read.
 */
using LS.Utility;
using LS.Database;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using w3c.Html;

using System.Collections;
using System.Web.Security;
using LS.Cloud;
using Newtonsoft.Json;

public class configuration_ITAssetDataPlatform_Default : LS.Language  {

        public IEnumerable<CloudConfig.SyncServerExtended> ScanningServers { get; set; }
        public CloudConfig CloudConfig { get; set; }
        /// <summary>
        /// A null CloudConfig gives true whatever ScanningServers holds, while a set config with
        /// null ScanningServers gives false; Count() enumerates the sequence on every access.
        /// </summary>
        public bool HasNoConfigOrHasSingleScanServer { 
            get { 
                return CloudConfig == null || (ScanningServers != null && ScanningServers.Count() == 1); 
            } 
        }
        /// <summary>
        /// A null CloudConfig yields false here and in IsDeleting.
        /// </summary>
        public bool IsInitialPush { 
            get
            {
                 return CloudConfig != null && CloudConfig.StatusEnum == CloudConfig.ConnectorStatusType.InitialPush;
             } 
        }
        public bool IsDeleting
        {
            get
            {
                return CloudConfig != null && CloudConfig.StatusEnum == CloudConfig.ConnectorStatusType.Deleting;
             }
        }

}
