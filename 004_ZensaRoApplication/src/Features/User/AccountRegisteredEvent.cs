/*
 * Domain event raised when an account is registered; AccountRegisteredEventHandler logs its id.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Events.Users;

public record AccountRegisteredEvent(Account Account) : IDomainEvent
{
    public DateTime OccurredAt { get; } = DateTime.UtcNow;
}
