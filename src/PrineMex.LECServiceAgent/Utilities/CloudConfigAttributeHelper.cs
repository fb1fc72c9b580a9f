using System;
using System.Linq.Expressions;

namespace PrineMex.LECServiceAgent.Utilities
{
    /// <summary>
    /// Names the cloud configuration property a selector points at, as the key of a property
    /// update.
    /// </summary>
    public static class CloudConfigAttributeHelper
    {
        public static string GetPropertyNameFromAttribute<TSource, TProperty>(Expression<Func<TSource, TProperty>> selector)
        {
            Expression body = selector.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            if (body is MemberExpression member)
            {
                return member.Member.Name;
            }

            throw new ArgumentException("The expression must select a property.", nameof(selector));
        }
    }
}
