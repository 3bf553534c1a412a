/*
 * Adds a string-named OrderBy or OrderByDescending to any IQueryable by building the key lambda
 * and the Queryable call as expression trees, so a provider such as EF Core can translate them.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ZensaRo.Persistence.Extensions
{
    public static class IQueryableExtensions
    {
        public static IQueryable<T> OrderByDynamic<T>(this IQueryable<T> query, string column, bool asc)
        {
            var parameter = Expression.Parameter(typeof(T), "x");

            // Nested property'leri ayır ("Cariler.CariID" → ["Cariler", "CariID"])
            var columns = column.Split('.');
            Expression property = parameter;

            foreach (var col in columns)
            {
                // Each segment is read as a property of the previous one, so 'A.B' gives x.A.B. An
                // unknown name makes Expression.Property throw ArgumentException.
                property = Expression.Property(property, col);
            }

            var lambda = Expression.Lambda(property, parameter);

            string method = asc ? "OrderBy" : "OrderByDescending";

            var orderByExpression = Expression.Call(
                typeof(Queryable),
                method,
                new Type[] { typeof(T), property.Type },
                query.Expression,
                Expression.Quote(lambda)
            );

            // Calling this replaces any earlier ordering; it does not add a ThenBy.
            return query.Provider.CreateQuery<T>(orderByExpression);
        }
    }
}
