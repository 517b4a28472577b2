/*
 * Extracts the name of the member or method referenced by a lambda, so x => x.Name gives "Name".
 * Each public overload passes the lambda body to the private GetMemberName. That method also
 * unwraps the conversion node the compiler adds around value types when the lambda returns object.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class NameReaderExtensions
    {
        public static string GetMemberName<T>(this Expression<Func<T, object>> expression)
        {
            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// The instance argument only lets the compiler infer T; its value is never read. Names
        /// come back in the order the lambdas were passed.
        /// </summary>
        public static IEnumerable<string> GetMemberNames<T>(this T instance, params Expression<Func<T, object>>[] expressions)
        {
            var names = new List<string>();

            foreach (var expression in expressions)
            {
                names.Add(GetMemberName(expression.Body));
            }

            return names;
        }

        public static string GetMemberName<T>(this Expression<Func<T>> expression)
        {
            return GetMemberName(expression.Body);
        }

        private static string GetMemberName(this Expression expression)
        {
            if (expression == null) throw new ArgumentException("The expression cannot be null.");
            if (expression is MemberExpression memberExpression)
                return memberExpression.Member.Name;
            // For example, x => x.ToString() yields "ToString".
            if (expression is MethodCallExpression methodCallExpression)
                return methodCallExpression.Method.Name;
            // With an int Id, x => x.Id compiles for Func<T, object> to Convert(x.Id), which is a
            // UnaryExpression.
            if (expression is UnaryExpression unaryExpression)
                return GetMemberName(unaryExpression);

            throw new ArgumentException("Invalid expression.");
        }

        private static string GetMemberName(this UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression methodExpression)
            {
                return methodExpression.Method.Name;
            }

            // An operand that is neither a method call nor a member access makes this cast throw
            // InvalidCastException.
            return ((MemberExpression)unaryExpression.Operand).Member.Name;
        }
    }
}
