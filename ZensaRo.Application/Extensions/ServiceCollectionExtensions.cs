/*
 * Registers the application layer: AutoMapper, the MediatR handlers and FluentValidation validators
 * found in this assembly, and three pipeline behaviors.
 */
using AutoMapper;
using ZensaRo.Application.Behaviors;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace ZensaRo.Application.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddApplication(this IServiceCollection services)
    {
        // The configuration action is empty, so this call adds no mapping profiles of its own.
        services.AddAutoMapper(_ =>
        {
        });

        services.AddValidatorsFromAssembly(Assembly.GetExecutingAssembly());

        // MediatR - simplified assembly scan with behaviors
        services.AddMediatR(cfg =>
        {
            cfg.RegisterServicesFromAssembly(Assembly.GetExecutingAssembly());
            // Registration order sets the nesting: logging is outermost, then caching, then
            // validation, so a request that fails validation still gets its "Handling" log line.
            cfg.AddOpenBehavior(typeof(LoggingBehavior<,>), ServiceLifetime.Scoped);
            cfg.AddOpenBehavior(typeof(CacheBehavior<,>), ServiceLifetime.Scoped);
            cfg.AddOpenBehavior(typeof(ValidationBehavior<,>), ServiceLifetime.Scoped);
        });

        return services;
    }
}
