using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace LS.Models.LsAgent
{
    /// <summary>
    /// The LsAgent groups both as rows (GroupID, Name, Default, ScheduleId, Status, Assets) and,
    /// enumerated, as groups: the LsAgent pages read it either way.
    /// </summary>
    public class LsAgentGroupTable : DataTable, IEnumerable<LsAgentGroup>
    {
        public LsAgentGroupTable()
        {
            Groups = new List<LsAgentGroup>();
        }

        public List<LsAgentGroup> Groups { get; private set; }

        public IEnumerator<LsAgentGroup> GetEnumerator()
        {
            return Groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
