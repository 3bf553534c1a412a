/*
 * Wraps every MediatR request that passes through the pipeline, writing one information log before
 * passing control on and one after the response returns.
 */
using MediatR;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Behaviors;

public class LoggingBehavior<TRequest, TResponse>(ILogger<LoggingBehavior<TRequest, TResponse>> logger) : IPipelineBehavior<TRequest, TResponse>
{
    private readonly ILogger<LoggingBehavior<TRequest, TResponse>> _logger = logger;

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Handling {Name}", typeof(TRequest).Name);

        // No try/finally surrounds this await, so a request that throws skips the second log.
        TResponse response = await next();

        _logger.LogInformation("Handled {Name}", typeof(TResponse).Name);

        return response;
    }
}
