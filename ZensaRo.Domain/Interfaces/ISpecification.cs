/*
 * Read-only contract for a query specification: a filter, includes as expressions or strings,
 * ordering, grouping, paging and a no-tracking flag. BaseSpecification has members of the same
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZensaRo.Domain.Interfaces
{
    public interface ISpecification<TEntity>
    {
        Expression<Func<TEntity, bool>> Criteria { get; }
        List<Expression<Func<TEntity, object>>> Includes { get; }
        List<string> IncludeStrings { get; }
        Expression<Func<TEntity, object>> OrderBy { get; }
        Expression<Func<TEntity, object>> OrderByDescending { get; }
        Expression<Func<TEntity, object>> GroupBy { get; }
        int Take { get; }
        int Skip { get; }
        bool IsPagingEnabled { get; }
        bool MarkAsNoTracking { get; }
    }
}
