/*
 * Holds a footer attachment's file name and MailFilterRegex filter type for a cache keyed by ID
 * through ICachedData<int>.
 */
using System;
using PrineMex.BL.Mailing;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public partial class CachedFooterAttachments : ICachedData<int>
    {
        private int _id;
        private MailFilterRegex.FilterType _type;
        private string _filename;

        /// <summary>
        /// The constructor takes no ID, so ID stays 0 until its setter assigns one.
        /// </summary>
        public CachedFooterAttachments(MailFilterRegex.FilterType type, string filename)
        {
            Type = type;
            Filename = filename;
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

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
    }
}
