/*
 * Marker for every type a repository stores.
 */
namespace ZensaRo.Domain.Interfaces;

public interface IEntity
{
}
