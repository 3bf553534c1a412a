/*
 * Marks a request for caching, giving its key, a bypass switch and an optional, settable expiry.
 */
namespace ZensaRo.Application.Interfaces
{
    public interface ICacheRequest
    {
        bool Bypassed { get; }
        string Key { get; }
        TimeSpan? Expiration { get; set; }
    }
}
