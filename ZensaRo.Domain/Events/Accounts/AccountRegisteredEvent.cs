/*
 * Domain event raised for a newly registered account; AccountRegisteredEventHandler logs its id.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Domain.Events.Accounts;

public record AccountRegisteredEvent(Account Account) : IDomainEvent
{
    public DateTime OccurredAt { get; } = DateTime.UtcNow;
}
