/*
 * Makes each domain event both a MediatR INotification and an IEvent, stamped with OccurredAt.
 */
using MediatR;

namespace ZensaRo.Domain.Interfaces
{
    public interface IDomainEvent : INotification, IEvent
    {
        DateTime OccurredAt { get; }
    }
}
