using System;
using System.Reflection;

/// <summary>
/// Reflection helpers for the data layer; messages and name pieces come from StringTable rather
/// than literals.
/// </summary>
internal static class ObjectExtensions
{
    internal static void SetPropertyValue(this object obj, string propertyName, object value)
    {
        // Throws NullReferenceException when no public instance property is named propertyName, and
        // ArgumentException when value cannot be assigned to its type.
        obj.GetType().GetProperty(propertyName).SetValue(obj, value);
    }

    internal static string GetDisplayName(this Type type)
    {
        if (type == null)
        {
            throw new ArgumentNullException(StringTable.Get(544680228));
        }

        if (!type.IsGeneric())
        {
            return type.Name;
        }

        // Strips the backtick arity suffix and lists only the argument type names, so nested
        // generic arguments keep their own suffix.
        return string.Concat(type.Name.Substring(0, type.Name.IndexOf('`')), StringTable.Get(544680241), string.Join(StringTable.Get(544634235), System.Linq.Enumerable.Select(type.GetGenericArguments(), typeParameter => typeParameter.Name)), StringTable.Get(544680249));
    }

    internal static bool IsGeneric(this Type type)
    {
        return type.IsGenericType;
    }
}
