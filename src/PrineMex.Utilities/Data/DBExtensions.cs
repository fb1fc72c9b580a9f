using System.Data.Common;

namespace PrineMex.Utilities.Data
{
    public static class DBExtensions
    {
        /// <summary>
        /// An input parameter of the name (given with or without its leading @) and value.
        /// </summary>
        public static DbParameter MakeInParam(this IDB db, string name, object value)
        {
            return db.NewDBParameter(name.StartsWith("@") ? name : "@" + name, value);
        }
    }
}
