/*
 * Builds update triggers whose LastUpdated guard line is replaced with one naming the table's
 * columns that are not in an ignore list. IgnoreLastUpdatedFieldsTriggerCreator applies this with
 * a fixed list of timestamp and bookkeeping column names.
 */
#region Package dependencies

using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.Utilities.ELinq;

#endregion

namespace PrineMex.LECServiceAgent.DL
{
    public class IgnoreFieldsTriggerCreator : TriggerCreator
    {
        private readonly HashSet<string> _fieldsToIgnore;

        // ReSharper disable once ConvertConstructorToMemberInitializers
        public IgnoreFieldsTriggerCreator(string entityName, IList<string> fieldsToIgnore) : base(entityName)
        {
            // A null or empty list is rejected, so there is always at least one name to ignore;
            // matching against column names is case-insensitive.
            if (fieldsToIgnore.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(fieldsToIgnore));
            _fieldsToIgnore =
                new HashSet<string>(fieldsToIgnore, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <inheritdoc />
        protected override string CreateFirstPartForUpdate(TableSchema t, string encryption, bool canUseTriggerTables)
        {
            var result = base.CreateFirstPartForUpdate(t, encryption, canUseTriggerTables);
            // The base output is returned untouched when trigger tables cannot be used or the
            // table has none of the ignored columns, for example ignoring LastUpdated on a table
            // with only Id and Name.
            if (canUseTriggerTables is false ||
                t.Columns.Any(a => _fieldsToIgnore.Contains(a.ColumnName)) is false)
                return result;
            // For columns Id, Name and LastUpdated with LastUpdated ignored, joinString is
            // "Id,Name"; the replacement needs the exact guard text, including its six leading
            // spaces.
            var joinString = string.Join(",", GetTriggerFields(t));
            result = result.Replace("      IF UPDATE(LastUpdated) RETURN;",
                @"      IF UPDATE(["
                + joinString +
                @"]) RETURN;");
            return result;
        }

        /// <summary>
        /// Overridable so a subclass can choose a different column set for the guard; columns keep
        /// their schema order.
        /// </summary>
        protected virtual IEnumerable<string> GetTriggerFields(TableSchema t)
        {
            return t.Columns.Where(a => _fieldsToIgnore.Contains(a.ColumnName) is false).Select(a => a.ColumnName);
        }
    }

    public class IgnoreLastUpdatedFieldsTriggerCreator : IgnoreFieldsTriggerCreator
    {
        /// <inheritdoc />
        public IgnoreLastUpdatedFieldsTriggerCreator(string entityName) : base(entityName,
            new List<string> {"LastInventoryNTimestamp", "LastUpdated", "LastScan", "LastSync", "UpdatedBy", "Mark"})
        {
        }
    }
}
