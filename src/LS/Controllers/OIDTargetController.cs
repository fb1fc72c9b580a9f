using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using LS.DAL;
using LS.Models;
using LS.Models.Oid;
using Newtonsoft.Json;

namespace LS.Controllers
{
    /// <summary>
    /// The custom OID scanning targets: list, read, export and import (.ls.oid files, the JSON
    /// of the exported targets with their OIDs).
    /// </summary>
    public class OIDTargetController
    {
        private readonly OidTargetRepository _repository = new OidTargetRepository();

        public List<OIDTargetType> GetOidTargetTypes()
        {
            return new List<OIDTargetType>
            {
                new OIDTargetType { TargetTypeID = 1, Name = "Asset", Icon = "computer16.png" },
                new OIDTargetType { TargetTypeID = 2, Name = "Asset type", Icon = "assettype16.png" },
                new OIDTargetType { TargetTypeID = 3, Name = "Asset group", Icon = "assetgroup16.png" },
                new OIDTargetType { TargetTypeID = 4, Name = "IP range", Icon = "iprange16.png" },
                new OIDTargetType { TargetTypeID = 5, Name = "Report", Icon = "report16.png" }
            };
        }

        /// <summary>
        /// The targets of the list's filter, all of them without one (the MIB browser's choice of a target).
        /// </summary>
        public List<OIDTarget> GetOidTargets(OidTargetsViewFilter filter)
        {
            filter = filter ?? new OidTargetsViewFilter { Enabled = -1, DeleteOnRescan = -1, Sort = 2, Order = "ASC", Top = int.MaxValue };
            return WithIcons(ModelLoader.Load<OIDTarget>(_repository.GetTargets(filter)));
        }

        public int GetOidTargetsCount(OidTargetsViewFilter filter)
        {
            return _repository.CountTargets(filter);
        }

        /// <summary>
        /// The target with this id (with its OIDs unless withoutKeys), or null.
        /// </summary>
        public OIDTarget GetOidTarget(int targetId, bool withoutKeys)
        {
            OIDTarget target = WithIcons(ModelLoader.Load<OIDTarget>(_repository.GetTarget(targetId))).FirstOrDefault();
            if (target != null && !withoutKeys)
            {
                target.OidKeys = GetOidTargetKeys(targetId);
            }
            return target;
        }

        /// <summary>
        /// The OIDs scanned for a target.
        /// </summary>
        public List<OIDKey> GetOidTargetKeys(int targetId)
        {
            return ModelLoader.Load<OIDKey>(_repository.GetKeys(targetId));
        }

        /// <summary>
        /// The targets of a comma-separated list of ids, each with its OIDs.
        /// </summary>
        public List<OIDTarget> GetAllOidTargetsWithOidKeys(string targetIds)
        {
            var targets = new List<OIDTarget>();
            foreach (string id in (targetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int targetId;
                OIDTarget target = int.TryParse(id, out targetId) ? GetOidTarget(targetId, false) : null;
                if (target != null)
                {
                    targets.Add(target);
                }
            }
            return targets;
        }

        /// <summary>
        /// Reads the targets of an exported .ls.oid file for review; nothing is saved.
        /// </summary>
        public bool ImportOidTargetsFromFile(HttpPostedFile file, string userName, out List<OIDTarget> targets, out string error)
        {
            targets = null;
            error = null;
            try
            {
                using (var reader = new StreamReader(file.InputStream))
                {
                    targets = JsonConvert.DeserializeObject<List<OIDTarget>>(reader.ReadToEnd());
                }
                if (targets == null || targets.Count == 0)
                {
                    targets = null;
                    error = "The file holds no OID targets.";
                    return false;
                }
                ErrorLogging.Info("OID targets read from " + file.FileName + " by " + userName);
                return true;
            }
            catch (JsonException ex)
            {
                targets = null;
                error = "The file is not a valid OID target export: " + ex.Message;
                return false;
            }
        }

        private List<OIDTarget> WithIcons(List<OIDTarget> targets)
        {
            List<OIDTargetType> types = GetOidTargetTypes();
            foreach (OIDTarget target in targets)
            {
                OIDTargetType type = types.FirstOrDefault(t => t.TargetTypeID == target.TargetTypeID);
                target.Icon = type == null ? "" : type.Icon;
                target.TargetTypeName = type == null ? "" : type.Name;
            }
            return targets;
        }
    }
}
