/*
 * Base for query specifications. Subclasses set Criteria and call the protected helpers to record
 * includes, ordering, grouping, paging and no-tracking, and callers read these from the public
 * getters. Only Criteria can be assigned by subclasses directly; every other value changes only
 * through the helpers, and the include lists are created up front, so they are never null.
 */
using System.Linq.Expressions;

namespace ZensaRo.Domain.Abstractions
{
    public abstract class BaseSpecification<TEntity>
    {

        public Expression<Func<TEntity, bool>> Criteria { get; protected set; }

        public List<Expression<Func<TEntity, object>>> Includes { get; } =
           new List<Expression<Func<TEntity, object>>>();

        public List<string> IncludeStrings { get; } = new List<string>();

        public Expression<Func<TEntity, object>> OrderBy { get; private set; }
        public Expression<Func<TEntity, object>> OrderByDescending { get; private set; }
        public Expression<Func<TEntity, object>> GroupBy { get; private set; }

        /// <summary>
        /// Take and Skip stay 0 until ApplyPaging sets them and turns on IsPagingEnabled.
        /// </summary>
        public int Take { get; private set; }
        public int Skip { get; private set; }
        public bool IsPagingEnabled { get; private set; }

        public bool MarkAsNoTracking { get; private set; }

        protected BaseSpecification()
        {
        }

        protected virtual void AddInclude(Expression<Func<TEntity, object>> includeExpression)
        {
            Includes.Add(includeExpression);
        }

        protected virtual void AddIncludeRange(IEnumerable<string> collection)
        {
            // A null collection makes List.AddRange throw ArgumentNullException.
            IncludeStrings.AddRange(collection);
        }
        protected virtual void AddInclude(string includeString)
        {
            IncludeStrings.Add(includeString);
        }

        protected virtual void ApplyPaging(int pageIndex, int pageSize)
        {
            // pageIndex counts from zero: pageIndex 2 with pageSize 20 gives Skip 40 and Take 20,
            // which covers rows 41 to 60. Neither argument is range-checked.
            Skip = pageIndex * pageSize;
            Take = pageSize;
            IsPagingEnabled = true;
        }

        protected virtual void ApplyOrderBy(Expression<Func<TEntity, object>> orderByExpression)
        {
            OrderBy = orderByExpression;
        }

        protected virtual void ApplyOrderByDescending(Expression<Func<TEntity, object>> orderByDescendingExpression)
        {
            OrderByDescending = orderByDescendingExpression;
        }

        protected virtual void ApplyGroupBy(Expression<Func<TEntity, object>> groupByExpression)
        {
            GroupBy = groupByExpression;
        }

        protected virtual void ApplyNoTrack(bool markAsNoTracking)
        {
            MarkAsNoTracking = markAsNoTracking;
        }
    }
}
