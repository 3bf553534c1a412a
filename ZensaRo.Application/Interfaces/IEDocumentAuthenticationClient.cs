/*
 * Contract for logging in to the EInvoice, EDispatch and EAdisyon services at a caller-supplied
 * endpoint. Each call returns a string and honours a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Interfaces;

public interface IEDocumentAuthenticationClient
{
    Task<string> LoginEInvoiceAsync(
        string endpoint,
        string userName,
        string password,
        string secretKey,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    Task<string> LoginEDispatchAsync(
        string endpoint,
        string userName,
        string password,
        string secretKey,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// EAdisyon login takes only the endpoint and credentials, without the secret key, client
    /// identification fields or compression flag the other two need.
    /// </summary>
    Task<string> LoginEAdisyonAsync(
        string endpoint,
        string userName,
        string password,
        CancellationToken cancellationToken);
}
