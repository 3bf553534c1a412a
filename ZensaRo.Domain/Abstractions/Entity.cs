/*
 * Base entity that buffers domain events in a private list. The list is exposed read-only, and
 * JsonIgnore keeps it out of System.Text.Json output.
 */
using ZensaRo.Domain.Interfaces;
using System.Text.Json.Serialization;

namespace ZensaRo.Domain.Abstractions
{
    public abstract class Entity : IAuditableEntity
    {
        private readonly List<IEvent> _domainEvents = new();

        [JsonIgnore]
        public IReadOnlyCollection<IEvent> DomainEvents => _domainEvents;

        protected Entity()
        {
        }

        public void AddDomainEvent(IEvent eventItem)
        {
            _domainEvents.Add(eventItem);
        }

        /// <summary>
        /// Takes IDomainEvent, so an IEvent that is not also an IDomainEvent can leave the list
        /// only through ClearDomainEvents.
        /// </summary>
        public void RemoveDomainEvent(IDomainEvent eventItem)
        {
            _domainEvents.Remove(eventItem);
        }

        public void ClearDomainEvents()
        {
            _domainEvents.Clear();
        }
    }
}
