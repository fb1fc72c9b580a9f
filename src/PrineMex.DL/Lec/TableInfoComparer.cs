/*
 * Orders TableInfo entries: first by RefType value, then, for tables of type Both, by whether one
 * is reachable from the other through ReferencedBy links, and finally by name. The full list of
 * tables is passed in so the reachability search can look names up. Its largest RefDepth only
 * shapes the optional console trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.DL.Lec
{
    public class TableInfoComparer : IComparer<TableInfo>
    {
        private readonly SortedList<string, TableInfo> _tableDependencies;
        private readonly int _maxRefDepth;
        private readonly bool _printResult;

        /// <summary>
        /// A null list becomes an empty one, and then any ReferencedBy name looked up during a
        /// search throws KeyNotFoundException.
        /// </summary>
        public TableInfoComparer(SortedList<string, TableInfo> tableInfo, bool printResult = false)
        {
            this._tableDependencies = tableInfo ?? new SortedList<string, TableInfo>(0);
            _maxRefDepth = this._tableDependencies != null && this._tableDependencies.Count > 0 ? this._tableDependencies.Values.Max(o => o.RefDepth) : 0;
            _printResult = printResult;
        }
        /// <summary>
        /// Compare and sort the objects according to foreign keys.
        /// </summary>
        public int Compare(TableInfo x, TableInfo y)
        {
            if (x == null || y == null)
            {
                // Inside List.Sort, this exception surfaces wrapped in InvalidOperationException.
                throw new ArgumentException("Tableinfo cannot be null");
            }

            if (object.ReferenceEquals(x, y))
            {
                Print(x.Name, "=", y.Name);
                return 0;
            }

            if (x.RefType < y.RefType)
            {
                return -1;
            }

            if (x.RefType > y.RefType)
            {
                return 1;
            }

            if (x.RefType == RefType.Both) //both foreign key and reference
            {
                // If y's name is reachable from x through ReferencedBy, x sorts first, and the
                // reverse check puts y first. When both reach each other through a cycle, the
                // first check decides; when neither does, the names decide.
                if (IsThrougtTree(y.Name, x))
                {
                    Print(x.Name, ">", y.Name);
                    return -1;
                }

                if (IsThrougtTree(x.Name, y))
                {
                    Print(x.Name, "<", y.Name);
                    return 1;
                }
            }
            return CompareByName(x, y);
        }

        private int CompareByName(TableInfo x, TableInfo y)
        {
            // The trace prints only for results of exactly -1, 0 or 1 and shows > when x sorts
            // first. The value returned is the culture-sensitive string comparison.
            switch (x.Name.CompareTo(y.Name))
            {
                case -1:
                    Print(x.Name, ">", y.Name);
                    break;
                case 0:
                    Print(x.Name, "=", y.Name);
                    break;
                case 1:
                    Print(x.Name, "<", y.Name);
                    break;
            }

            return x.Name.CompareTo(y.Name);
        }

        /// <summary>
        /// Searches ReferencedBy links depth-first. It keeps a visited set, so a cycle among tables
        /// is searched only once, and a name missing from the list throws.
        /// </summary>
        private bool IsThrougtTree(string tableName, TableInfo tableInfo)
        {
            return IsThrougtTree(tableName, tableInfo, new HashSet<string>());
        }

        private bool IsThrougtTree(string tableName, TableInfo tableInfo, HashSet<string> visited)
        {
            if (tableInfo.ReferencedBy.Count == 0)
            {
                return false;
            }

            if (tableInfo.ReferencedBy.Contains(tableName))
            {
                return true;
            }

            foreach (var referencingTable in tableInfo.ReferencedBy)
            {
                // visited.Add fails for a name already searched, so each table is expanded at most
                // once per check.
                if (visited.Add(referencingTable) && IsThrougtTree(tableName, _tableDependencies[referencingTable], visited))
                {
                    return true;
                }
            }

            return false;
        }

        private void Print(string first, string sign, string second)
        {
            if (_printResult)
            {
                // Each line starts with the largest RefDepth plus 2; for example, a depth of 3
                // prints 5 a > b.
                Console.WriteLine("" + (_maxRefDepth + 2).ToString() + " {0} {1} {2}", first, sign, second);
            }
        }
    }
}
