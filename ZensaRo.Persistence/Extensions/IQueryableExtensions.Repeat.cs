/*
 * Sorts a query by a property named at run time. It builds the expression
 * Queryable.OrderBy(source, p => p.Property), or OrderByDescending, and hands it to the source's
 * provider, so a database provider can translate the sort into SQL.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace ZensaRo.Persistence.Extensions
{
    public static class IQueryableExtensions
    {
        public static IQueryable<T> OrderByDynamic<T>(this IQueryable<T> source, string propertyName, bool ascending)
        {
            // A null or empty name returns the query unsorted.
            if (string.IsNullOrEmpty(propertyName))
                return source;

            // The lookup is case-sensitive and finds public properties only; any other name throws
            // ArgumentException.
            PropertyInfo propertyInfo = typeof(T).GetProperty(propertyName) ?? throw new ArgumentException($"Property '{propertyName}' not found on type '{typeof(T).Name}'");
            var parameterExpression = Expression.Parameter(typeof(T), "p");
            var memberExpression = Expression.MakeMemberAccess(parameterExpression, propertyInfo);
            var lambda = Expression.Lambda(memberExpression, parameterExpression);

            string method = ascending ? "OrderBy" : "OrderByDescending";
            // The type arguments are T and the property type, for example (Account, string) for
            // "Email", matching Queryable.OrderBy<TSource, TKey>.
            MethodCallExpression methodCall = Expression.Call(
                typeof(Queryable),
                method,
                new[] { typeof(T), propertyInfo.PropertyType },
                source.Expression,
                Expression.Quote(lambda));

            return source.Provider.CreateQuery<T>(methodCall);
        }
    }
}
