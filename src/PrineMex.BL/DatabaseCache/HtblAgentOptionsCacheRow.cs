/*
 * Carries one agent options row for the cache. The int ID is exposed read-only through
 * ICachedData<int>, alongside public mutable fields for user, agent, language, the active flag,
 * seven e-mail notification flags, and the e-mail, name and footer text.
 */
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblAgentOptionsCacheRow : ICachedData<int>
    {
        int _ID;
        public int Userid;
        public int Agentid;
        public int Language;
        public bool Active;
        public bool Emailonassigned;
        public bool Emailonagentupdate;
        public bool Emailonclientupdate;
        public bool Emailonstatechange;
        public bool Emailonmyupdate;
        public bool Emailoncreation;
        public bool Emailonteamchange;
        public string Email;
        public string Name;
        public string Footer;
        /// <summary>
        /// Arguments are stored in declaration order. HtblAgentOptionsCache passes the seven
        /// Emailon… values already negated from their columns, so these fields hold the inverted
        /// column values.
        /// </summary>
        public HtblAgentOptionsCacheRow(int id, int userid, int agentid, int language, bool active, bool emailonassigned, bool emailonagentupdate, bool emailonclientupdate, bool emailonstatechange, bool emailonmyupdate, bool emailoncreation, bool emailonteamchange, string email, string name, string footer)
        {
            setID(id);
            Userid = userid;
            Agentid = agentid;
            Language = language;
            Active = active;
            Emailonassigned = emailonassigned;
            Emailonagentupdate = emailonagentupdate;
            Emailonclientupdate = emailonclientupdate;
            Emailonstatechange = emailonstatechange;
            Emailonmyupdate = emailonmyupdate;
            Emailoncreation = emailoncreation;
            Emailonteamchange = emailonteamchange;
            Email = email;
            Name = name;
            Footer = footer;
        }
        #region ICachedData<int> Members
        /// <summary>
        /// ID has no public setter and is assigned only in the constructor through setID, while
        /// every other field stays publicly writable.
        /// </summary>
        public int ID => _ID;
        private void setID(int value)
        {
            _ID = value;
        }
        #endregion
    }
}
