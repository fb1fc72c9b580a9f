/*
 * Entity Framework command-tree interceptor that strips leading and trailing whitespace from
 * string values written by store-level insert and update commands. TreeCreated swaps the generated
 * tree for a copy whose set clauses come from GetUpdatedSetClauses, which trims each string
 * constant except for properties named in noTrimming. A warning with the target's type name and
 * the raw value is logged whenever trimming actually changes a value.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using PrineMex.Utilities.Data;
using log4net;

namespace PrineMex.DL.Toolkit
{
    public class StringTrimmerInterceptor : IDbCommandTreeInterceptor
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(StringTrimmerInterceptor));
        /// <summary>
        /// Property names compared case-insensitively; values written to these columns keep their
        /// whitespace.
        /// </summary>
        private static readonly string[] noTrimming = { "thumbprint", "password", "certificate", "certificatePath" };

        public void TreeCreated(DbCommandTreeInterceptionContext interceptionContext)
        {
            // Only store-space trees are rewritten; trees in other data spaces pass through
            // untouched.
            if (interceptionContext.OriginalResult.DataSpace != DataSpace.SSpace)
                return;

            // Delete and query trees match neither cast and are left as they are.
            var insertCommand = interceptionContext.Result as DbInsertCommandTree;
            if (insertCommand != null)
            {
                var setClauses = GetUpdatedSetClauses(insertCommand.SetClauses, insertCommand);
                // Command trees are immutable, so a new one is built from the original's parts
                // with only the set clauses replaced; Returning is kept so generated values are
                // still read back.
                interceptionContext.Result = new DbInsertCommandTree(insertCommand.MetadataWorkspace
                    , insertCommand.DataSpace
                    , insertCommand.Target
                    , new System.Collections.ObjectModel.ReadOnlyCollection<DbModificationClause>(setClauses)
                    , insertCommand.Returning);
            }


            // After the insert branch, Result is an insert tree, so this cast yields null and at
            // most one branch applies.
            var updateCommand = interceptionContext.Result as DbUpdateCommandTree;
            if (updateCommand != null)
            {
                var setClauses = GetUpdatedSetClauses(updateCommand.SetClauses, updateCommand);
                interceptionContext.Result = new DbUpdateCommandTree(updateCommand.MetadataWorkspace
                    , updateCommand.DataSpace
                    , updateCommand.Target
                    , updateCommand.Predicate
                    , new System.Collections.ObjectModel.ReadOnlyCollection<DbModificationClause>(setClauses)
                    , updateCommand.Returning);
            }
        }

        private static List<DbModificationClause> GetUpdatedSetClauses(IList<DbModificationClause> originalClauses, DbModificationCommandTree modificationCommand)
        {
            // A clause is returned unchanged unless it is a DbSetClause whose property is a
            // DbPropertyExpression and whose value is a non-null string constant.
            return new List<DbModificationClause>(originalClauses.Select(clause =>
              {
                  var propertySetClause = clause as DbSetClause;
                  if (propertySetClause == null)
                      return clause;
                  var prop = propertySetClause.Property as DbPropertyExpression;
                  if (prop == null)
                      return clause;
                  var constantExpression = propertySetClause.Value as DbConstantExpression;
                  if (constantExpression == null)
                      return clause;
                  var val = constantExpression.Value as string;
                  if (val == null)
                      return clause;
                  if (noTrimming.Any(p => p.Equals(prop.Property.Name, StringComparison.OrdinalIgnoreCase)))
                      return clause;

                  // E.g. "  abc " differs from its trimmed form and is logged; "abc" is not
                  // logged, though its clause is still rebuilt.
                  if (val != val.Trim())
                  {
                      LOG.WarnFormat("{0}: Trimming '{1}'", modificationCommand.Target.Expression.ResultType.EdmType.Name, val);
                  }

                  var trimmedVal = val.Trim();
                  // The new constant reuses the original result type, so the column's type usage
                  // is preserved.
                  var newConstantExpression = DbExpressionBuilder.Constant(constantExpression.ResultType, trimmedVal);
                  return DbExpressionBuilder.SetClause(propertySetClause.Property, newConstantExpression);
              }));
        }
    }
}
