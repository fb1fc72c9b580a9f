using PrineMex.Domain.Lec.Enums;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    /// <summary>
    /// Turns a command's action text into the journal action of its acknowledgement.
    /// </summary>
    public static class LecCommandActionConversion
    {
        /// <summary>
        /// The CRUD verbs, with or without the "onprem" suffix (remove counts as delete), map to
        /// Add, Update and Delete; any other action is a custom Action; no action is NotSpecified.
        /// </summary>
        public static OnPremToLecMessageAction LecActionToAssetJournalCrudAction(string action)
        {
            if (string.IsNullOrWhiteSpace(action))
            {
                return OnPremToLecMessageAction.NotSpecified;
            }

            switch (action.Trim().ToLowerInvariant())
            {
                case "create":
                case "createonprem":
                    return OnPremToLecMessageAction.Add;
                case "update":
                case "updateonprem":
                    return OnPremToLecMessageAction.Update;
                case "delete":
                case "deleteonprem":
                case "remove":
                case "removeonprem":
                    return OnPremToLecMessageAction.Delete;
                default:
                    return OnPremToLecMessageAction.Action;
            }
        }
    }
}
