using System;
using LS.Models;

namespace LS
{
    /// <summary>
    /// Reading database values: DBNull and null become the type's default.
    /// </summary>
    public static class Utils
    {
        public static T FixDbNull<T>(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            return (T)ModelLoader.ConvertTo(value, typeof(T));
        }

        /// <summary>
        /// The request's query string with each value URL-encoded, starting with "?" (empty when
        /// there is none), for links that keep the current page's parameters.
        /// </summary>
        public static string GetEncodedQueryString()
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            if (context == null || context.Request.QueryString.Count == 0)
            {
                return "";
            }
            var parts = new System.Collections.Generic.List<string>();
            foreach (string key in context.Request.QueryString.AllKeys)
            {
                foreach (string value in context.Request.QueryString.GetValues(key) ?? new string[0])
                {
                    parts.Add(key == null ? System.Web.HttpUtility.UrlEncode(value) : System.Web.HttpUtility.UrlEncode(key) + "=" + System.Web.HttpUtility.UrlEncode(value));
                }
            }
            return "?" + string.Join("&", parts);
        }
    }
}
