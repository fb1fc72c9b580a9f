using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Lec;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using Xunit;

namespace PrineMex.DL.Tests
{
    public class TableInfoComparerTests
    {
        /// <summary>
        /// Orders the tables as TableInfoReader does for the cloud sync, on a schema with two pairs of
        /// tables that reference each other (cycles); no table reaches one of the other pair, so the
        /// names put the pairs in order.
        /// </summary>
        [Fact]
        public void TablesReferencingEachOtherAreSortedByForeignKeys()
        {
            var tables = new SortedList<string, TableInfo>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var name in new[] { "Asset", "AssetGroup", "Location", "User" })
                tables.Add(name, new TableInfo(name));
            Link(tables, "Asset", "AssetGroup");
            Link(tables, "AssetGroup", "Asset");
            Link(tables, "Location", "User");
            Link(tables, "User", "Location");

            var sorted = new List<TableInfo>(tables.Values);
            sorted.Sort(new TableInfoComparer(tables));

            Assert.Equal(new[] { "Asset", "AssetGroup" }, sorted.Take(2).Select(t => t.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Location", "User" }, sorted.Skip(2).Select(t => t.Name).OrderBy(n => n));
        }

        // As TableInfoReader links a table to one it references by a foreign key.
        private static void Link(SortedList<string, TableInfo> tables, string from, string to)
        {
            tables[from].ReferencedBy.Add(to);
            tables[from].AddRefType(RefType.References);
            tables[to].AddRefType(RefType.ReferencedBy);
        }
    }
}
