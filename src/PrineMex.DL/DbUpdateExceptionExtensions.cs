/*
 * Builds a diagnostic report for a failed save. For each entry it writes the entity type and
 * state, and for modified entries every property with its original and current value. It then
 * lists the SQL Server errors taken from the exception chain, adding matching entity values for
 * datetime-range and constraint errors.
 */
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.Text;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System;
using EntityFramework.Toolkit.Extensions;
internal static class DbUpdateExceptionExtensions
{
    internal static string GetUpdateErrorDetails(this DbUpdateException exception)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (DbEntityEntry entry in exception.Entries)
		{
			stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544674456), new object[2]
			{
				TypeHelper.GetTypeName(entry.Entity.GetType()),
				entry.State
			}));
			if (entry.State == System.Data.Entity.EntityState.Modified)
			{
				stringBuilder.AppendLine();
				stringBuilder.AppendLine(Strings.yx(544674530));
				foreach (DbPropertyEntry property in entry.GetProperties())
				{
					// One of two markers fills the first placeholder depending on IsModified, so
					// changed columns stand apart from unchanged ones.
					stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544674559), (object)(property.IsModified ? Strings.yx(544616837) : Strings.yx(544624427)), (object)property.Name, property.OriginalValue, property.CurrentValue));
				}
			}
			// EF6 wraps the provider error in an UpdateException inside the DbUpdateException.
			// Because this lookup is per exception, the same SQL errors repeat under every entry.
			SqlException ex = exception.InnerException?.InnerException as SqlException;
			if (ex != null)
			{
				stringBuilder.AppendLine();
				stringBuilder.AppendLine(Strings.yx(544674363));
				foreach (SqlError error in ex.Errors)
				{
					// Error 3621 is SQL Server's generic statement-terminated notice that
					// accompanies the real error, so it is skipped.
					if (error.Number != 3621)
					{
						stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544674388), (object)error.Number, (object)error.Message));
						switch (error.Number)
						{
							// Out-of-range datetime conversion: lists each DateTime or DateTime?
							// property whose current value lies outside the SqlDateTime range,
							// such as an unset DateTime left at its default.
							case 242:
								stringBuilder.AppendLine(Strings.yx(544674414));
								foreach (string propertyName in entry.CurrentValues.PropertyNames)
								{
									Type propertyType = entry.Entity.GetType().GetProperty(propertyName).PropertyType;
									DateTime? dateValue = new DateTime?();
									if (propertyType == typeof(DateTime?))
									{
										dateValue = entry.CurrentValues.GetValue<DateTime?>(propertyName);
									}
									if (propertyType == typeof(DateTime))
									{
										dateValue = new DateTime?(entry.CurrentValues.GetValue<DateTime>(propertyName));
									}
									if (dateValue.HasValue && !IsWithinSqlDateTimeRange(dateValue.Value))
									{
										stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544675247), new object[3]
										{
											propertyName,
											TypeHelper.GetTypeName(propertyType),
											dateValue
										}));
									}
								}
								continue;
							case 547:
								string columnName = GetConstraintColumnName(error.Message);
								stringBuilder.AppendLine(Strings.yx(544674414));
								// EF6 refuses CurrentValues on a Deleted entry, so original values
								// are listed instead. Each value is marked by whether its name
								// contains the column parsed from the message.
								DbPropertyValues entryValues = entry.State == System.Data.Entity.EntityState.Deleted ? entry.OriginalValues : entry.CurrentValues;
								foreach (string propertyName in entryValues.PropertyNames)
								{
									Type propertyType = entry.Entity.GetType().GetProperty(propertyName).PropertyType;
									object value = entryValues.GetValue<object>(propertyName);
									bool isConstraintColumn = propertyName.Contains(columnName);
									stringBuilder.AppendLine(string.Format((IFormatProvider)null, Strings.yx(544675299), new object[4]
									{
										(object) (isConstraintColumn ? Strings.yx(544616837) : Strings.yx(544624427)),
										propertyName,
										TypeHelper.GetTypeName(propertyType),
										value
									}));
								}
								stringBuilder.AppendLine(Strings.yx(544675089));
								continue;
							// Duplicate key in a unique index: only a fixed hint line is added.
							case 2601:
								stringBuilder.AppendLine(Strings.yx(544675162));
								continue;
							default:
								continue;
						}
					}
				}
			}
		}
		return stringBuilder.ToString();
	}

    /// <summary>
    /// Takes the text between the first two occurrences of the marker, keeps what follows the last
    /// '.', then drops everything through the first '_'. For example, "dbo.FK_CustomerId" becomes
    /// "FK_CustomerId", then "CustomerId"; fewer than two markers returns null.
    /// </summary>
    private static string GetConstraintColumnName(string message)
	{
		string columnName = null;
		int startIndex = message.IndexOf(Strings.yx(544675010), StringComparison.Ordinal);
		if (startIndex >= 0)
		{
			int endIndex = message.IndexOf(Strings.yx(544675010), startIndex + 1, StringComparison.Ordinal);
			if (endIndex >= 0)
			{
				string constraintName = message.Substring(startIndex + 1, endIndex - startIndex - 1);
				string lastPart = constraintName.Substring(constraintName.LastIndexOf('.') + 1);
				columnName = lastPart.Substring(lastPart.IndexOf('_') + 1);
			}
		}
		return columnName;
	}

    /// <summary>
    /// Both bounds are inclusive and match the span a SQL Server datetime column accepts.
    /// </summary>
    private static bool IsWithinSqlDateTimeRange(this DateTime value)
	{
		return !(value < SqlDateTime.MinValue.Value) && !(value > SqlDateTime.MaxValue.Value);
	}
}
