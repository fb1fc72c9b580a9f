using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        private sealed class GroupObject : ADObject
        {
            public GroupObject(DirectoryEntry objDe, string domain)
                : base(objDe, domain)
            {
                // Groups and computers take their manager from "managedBy"; users use "manager".
                set_mAdEntryManagerAdspath(objDe.Properties.Contains("managedBy") ? objDe.Properties["managedBy"].Value.ToString() : string.Empty);
                // Objects that have this group as their primary group count as members as well.
                var rel = new List<string>(GetRelativeGroups(objDe));
                mMemberList.AddRange(rel);
            }

            private static readonly List<AdField> _subtypeDict = new List<AdField>
            {
                new AdField("groupType", "GroupType"),
                new AdField("description", "Description", 500),
                new AdField("name", "Name", 500)
            };

            protected override string SubtypeTableName => "tblADGroups";

            protected override List<AdField> SubtypeDict => _subtypeDict;

            public override string ToString()
            {
                return "ADGroup: " + sAMAccountName;
            }
        }
    }
}
