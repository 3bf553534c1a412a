/*
 * MediatR request that checks whether the print service answers on its named pipe. TimeoutMs
 * limits the connection attempt, in milliseconds, and defaults to 2000.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintServiceHealthCheck;

public class PrintServiceHealthCheckRequest : IRequest<Response<PrintServiceHealthCheckResponse>>
{
    /// <summary>
    /// Pipe bağlantı timeout (ms).
    /// </summary>
    [SwaggerSchema("Pipe bağlantı timeout (ms).", Nullable = true)]
    public int TimeoutMs { get; set; } = 2_000;
}
