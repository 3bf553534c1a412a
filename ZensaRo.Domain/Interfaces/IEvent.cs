/*
 * Marker for the events an Entity buffers until its save is dispatched.
 */
namespace ZensaRo.Domain.Interfaces;

public interface IEvent
{
}
