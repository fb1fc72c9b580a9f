// Stands in for XenAPI.XenObject<T> of the XenServer SDK for .NET (not served): the base of the record
// classes, with the get_record / get_all_records calls every class has, sent under the class's API name.
using System.Collections.Generic;

namespace XenAPI
{
    public abstract class XenObject<T> where T : XenObject<T>, new()
    {
        /// <summary>
        /// The class name the XenAPI calls use ("VM", "host", "pool", ...).
        /// </summary>
        internal abstract string ApiClass { get; }

        public string opaque_ref { get; internal set; }

        public static Dictionary<XenRef<T>, T> get_all_records(Session session)
        {
            return session.GetAllRecords<T>(new T().ApiClass);
        }

        public static T get_record(Session session, string reference)
        {
            return session.GetRecord<T>(new T().ApiClass, reference);
        }
    }
}
