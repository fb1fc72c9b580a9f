/*
 * Reads property metadata from lambda expressions by unwrapping conversion nodes around a member
 * access. It also lists an entity type's navigation properties from Entity Framework object-space
 * metadata, after resolving proxy types to their entity type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;

// ReSharper disable once CheckNamespace
namespace PrineMex.DL.Toolkit {
	public static class ExpressionExtensions {
		#region IDL.Infrastructure.ExpressionExtensions Methods

		/// <summary>
		/// Gets the property or field being accessed by the lambda expression
		/// </summary>
		private static MemberExpression GetMemberExpression(this LambdaExpression source) {
			if (source.Body as MemberExpression != null) {
				return source.Body as MemberExpression;
			}

			// Boxing a value-type property, as in x => (object)x.Id, wraps the member in a unary
			// node. Up to two such layers are peeled, and a non-member operand returns null rather
			// than throwing.
			var unaryExpression = source.Body as UnaryExpression;
			if (unaryExpression != null) {
				if (unaryExpression.Operand as UnaryExpression != null) {
					return (unaryExpression.Operand as UnaryExpression).Operand as MemberExpression;
				}

				return unaryExpression.Operand as MemberExpression;
			}

			throw new ArgumentException(I18N.indale_006);
		}

		/// <summary>
		/// Gets the property being referenced in this lambda expression
		/// </summary>
		internal static PropertyInfo GetPropertyInfo(this LambdaExpression source) {
			// A field access gives a FieldInfo, which fails this cast and leads to the exception
			// below.
			PropertyInfo propertyInfo = source.GetMemberExpression().Member as PropertyInfo;

			if (propertyInfo == null) {
				throw new ArgumentException(I18N.indale_005);
			}

			return propertyInfo;
		}

		internal static Expression Lose(this Expression expr) {
			// Loops, so any depth of Convert nesting is removed, unlike the two-level limit above.
			while (expr.NodeType == ExpressionType.Convert || expr.NodeType == ExpressionType.ConvertChecked) {
				expr = ((UnaryExpression)expr).Operand;
			}

			return expr;
		}

		#endregion

		#region Common Methods

		public static List<PropertyInfo> GetNavigationProperties(this DbContext context, Type entityType) {
			// Metadata navigation names are mapped back through reflection on the given type, so a
			// name with no public property becomes a null entry.
			return context.GetEntityType(entityType).NavigationProperties.Select(x => entityType.GetProperty(x.Name)).ToList();
		}

		public static List<PropertyInfo> GetNavigationProperties<TEntityType>(this DbContext context) where TEntityType : class {
			Type entityType = typeof(TEntityType);
			return context.GetNavigationProperties(entityType);
		}

		private static EntityType GetEntityType(this DbContext context, Type type) {
			// Maps a dynamic proxy type to its entity type, so the lookup by full name matches.
			Type entityType = ObjectContext.GetObjectType(type);

			if (((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace.TryGetItem(entityType.FullName, DataSpace.OSpace, out EntityType entitySetBase)) {
				return entitySetBase;
			}

			return null;
		}

		#endregion
	}
}
