/*
 * Turns a DbEntityValidationException into readable text. Each failing entity gets a header line
 * with its type name and state, then one line per error giving property, current value and
 * message, then a blank separator line.
 */
using System;
using System.Data.Entity.Validation;
using System.Data.Entity.Infrastructure;
using System.Text;
using System.Linq;
internal static class DbEntityValidationExceptionExtensions
{
    internal static string GetValidationErrorDetails(this DbEntityValidationException exception)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (DbEntityValidationResult entityValidationError in exception.EntityValidationErrors)
		{
			stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544674583), new object[2]
			{
				entityValidationError.Entry.Entity.GetType().Name,
				entityValidationError.Entry.State
			}));
			foreach (DbValidationError validationError in entityValidationError.ValidationErrors)
			{
				stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544674660), new object[3]
				{
					validationError.PropertyName,
					GetCurrentValue(entityValidationError.Entry, validationError.PropertyName),
					validationError.ErrorMessage
				}));
			}
			stringBuilder.AppendLine();
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Walks a dotted path through nested complex-type values: for example, "Address.City" reads
	/// CurrentValues["Address"] as DbPropertyValues, then its "City". An empty path, a missing
	/// segment or an intermediate that is not DbPropertyValues yields null.
	/// </summary>
	private static object GetCurrentValue(DbEntityEntry entry, string propertyName)
	{
		if (string.IsNullOrEmpty(propertyName))
			return null;
		DbPropertyValues values = entry.CurrentValues;
		string[] parts = propertyName.Split('.');
		for (int i = 0; i < parts.Length; i++)
		{
			if (values == null || !values.PropertyNames.Contains(parts[i]))
				return null;
			if (i == parts.Length - 1)
				return values[parts[i]];
			values = values[parts[i]] as DbPropertyValues;
		}
		return null;
	}
}
