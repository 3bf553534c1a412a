/*
 * Marker for repositories; the persistence layer registers every class implementing it.
 */
namespace ZensaRo.Domain.Interfaces;

public interface IRepository
{
}
