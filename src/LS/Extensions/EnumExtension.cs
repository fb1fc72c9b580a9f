using System;
using System.ComponentModel;
using System.Reflection;

namespace LS.Extensions
{
    /// <summary>
    /// Display text of enum values: the [Description] of the value, else its name.
    /// </summary>
    public static class EnumExtension
    {
        public static string GetDescription(this Enum value)
        {
            if (value == null)
            {
                return "";
            }
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return value.ToString();
            }
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description == null ? value.ToString() : description.Description;
        }

        /// <summary>
        /// The description of a value of the enum T.
        /// </summary>
        public static string GetDescription<T>(this Enum value)
        {
            return GetDescription(value);
        }
    }
}
