using System;
using System.ComponentModel;
using System.Reflection;

namespace Ralvorix.PassiveScanning.Tools
{
    public static class EnumHelper
    {
        /// <summary>
        /// Returns the text of the member's Description attribute, or the member's name when it has
        /// none.
        /// </summary>
        public static string GetDescription<T>(T value) where T : struct
        {
            FieldInfo field = typeof(T).GetField(value.ToString());
            DescriptionAttribute attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
