using System;
using System.Linq.Expressions;

namespace Zentevik.GALNENIA.SpeechExec.Core.Extensions
{
	/// <summary>
	/// Helpers on any object.
	/// </summary>
	public static class ObjectExtension
	{
		/// <summary>
		/// The name of the property the expression reads, e.g. x => x.Name gives "Name".
		/// </summary>
		public static string GetPropertyName<T, TProperty>(this T obj, Expression<Func<T, TProperty>> propertyExpression)
		{
			MemberExpression member = propertyExpression.Body as MemberExpression;
			if (member == null)
			{
				UnaryExpression unary = propertyExpression.Body as UnaryExpression;
				member = unary != null ? unary.Operand as MemberExpression : null;
			}
			if (member == null)
			{
				throw new ArgumentException("The expression does not read a property.", "propertyExpression");
			}
			return member.Member.Name;
		}

		/// <summary>
		/// The name of the property the expression reads, without an object to call it on.
		/// </summary>
		public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> propertyExpression)
		{
			return GetPropertyName(default(T), propertyExpression);
		}
	}
}
