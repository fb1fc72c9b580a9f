/*
 * Holds one e-mail filter in memory: its ID, its MailFilterRegex filter type and its filter text,
 * with the ID serving as the cache key through ICachedData<int>. The constructor sets all three
 * values through the properties, and each can be reassigned later.
 */
using System;
using PrineMex.BL.Mailing;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public partial class CachedEmailFilter : ICachedData<int>
    {
        private int _id;
        private MailFilterRegex.FilterType _type;
        private string _filter;

        public CachedEmailFilter(int id, MailFilterRegex.FilterType type, string filter)
        {
            ID = id;
            Type = type;
            Filter = filter;
        }

        #region ICachedData Members
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion

        public MailFilterRegex.FilterType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }
    }
}
