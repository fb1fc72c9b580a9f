using System;
using System.Linq;

namespace EntityFramework.Toolkit.Extensions
{
    public static class TypeHelper
    {
        /// <summary>
        /// The readable name of a type, generic arguments included, e.g. "List&lt;Asset&gt;".
        /// </summary>
        public static string GetTypeName(Type type)
        {
            if (type == null)
            {
                return string.Empty;
            }

            if (!type.IsGenericType)
            {
                return type.Name;
            }

            string name = type.Name;
            int tick = name.IndexOf('`');
            if (tick > 0)
            {
                name = name.Substring(0, tick);
            }

            return name + "<" + string.Join(", ", type.GetGenericArguments().Select(GetTypeName)) + ">";
        }
    }
}
