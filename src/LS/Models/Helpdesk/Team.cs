using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A helpdesk team (htblteams). Agent teams take tickets; user teams group the users.
    /// </summary>
    [Serializable]
    public class Team : TranslatedModel
    {
        public int TeamID { get; set; }
        public string Color { get; set; }
        public int TeamEmail { get; set; }
        public int IsUserTeam { get; set; }
        public int IsAgentTeam { get; set; }

        public Team Clone()
        {
            return (Team)CloneTranslated();
        }
    }
}
