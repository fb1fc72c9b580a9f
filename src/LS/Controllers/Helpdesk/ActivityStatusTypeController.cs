using System.Collections.Generic;
using System.Linq;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The kinds of ticket activity (htblactivitystatustypes).
    /// </summary>
    public static class ActivityStatusTypeController
    {
        public static Dictionary<int, ActivityStatusType> GetActivityStatusTypes()
        {
            return ModelLoader.Load<ActivityStatusType>(DB.ExecuteDataset("SELECT * FROM htblactivitystatustypes ORDER BY activitystatustypeid")).ToDictionary(a => a.ActivityStatusTypeID);
        }

        public static ActivityStatusType GetActivityStatusTypeFromId(int activityStatusTypeId)
        {
            ActivityStatusType type;
            return GetActivityStatusTypes().TryGetValue(activityStatusTypeId, out type) ? type : new ActivityStatusType { ActivityStatusTypeID = activityStatusTypeId };
        }
    }
}
