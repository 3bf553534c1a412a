/*
 * Marker for entities that carry domain events (the Entity base class).
 */
namespace ZensaRo.Domain.Interfaces;

public interface IAuditableEntity : IEntity
{
}
