using System;
using System.ComponentModel;
using System.Reflection;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Display texts of enum members.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The text of the member's Description attribute, or the member's name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
