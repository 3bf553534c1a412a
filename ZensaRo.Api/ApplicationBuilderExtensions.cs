/*
 * Adds two pipeline steps used by both entry points. The first serves the OpenAPI JSON and the
 * interactive UI. The second is a catch-all handler that turns any unhandled exception into a JSON
 * Response<object> body, with a status code chosen from the exception type.
 */
using Microsoft.AspNetCore.Diagnostics;
using ZensaRo.Application;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Exceptions;
using FluentValidation;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.API;

public static class ApplicationBuilderExtensions
{
    public static IApplicationBuilder UseDocumentation(this IApplicationBuilder app)
    {
        app.UseSwagger();
        app.UseSwaggerUI(c =>
        {
            c.DisplayRequestDuration();
            // SwaggerEndpoint path is relative to the request path (the host), not the route prefix!
            // The request for /swagger/v1/swagger.json, root for SwaggerUI is /swagger.
            c.SwaggerEndpoint("/swagger/v1/swagger.json", "ZensaRo.Api");
            
            // With this prefix the UI is served under /swagger, the path the hosted start writes
            // to its log.
            c.RoutePrefix = "swagger";
        });
        return app;
    }

    public static IApplicationBuilder UseCustomExceptionHandler(this IApplicationBuilder app)
    {
        app.UseExceptionHandler(builder => builder.Run(async context =>
        {
            var error = context.Features.Get<IExceptionHandlerFeature>()?.Error;
            var responseResult = new Response<object>();
            // The 200 start value is never sent, because every switch branch sets its own code; a
            // missing error feature lands in the default branch as a 500.
            var statusCode = 200;
            switch (error)
            {
                // Each validation failure adds its own message, so two failing rules give two
                // strings in Errors, all sent with 403.
                case ValidationException validationException:
                    responseResult.Errors = validationException.Errors.Select(err => err.ErrorMessage).ToList();
                    statusCode = StatusCodes.Status403Forbidden;
                    break;
                case BaseException exception:
                    responseResult.Errors = new List<string> { exception.Message };
                    statusCode = exception.StatusCode;
                    break;
                // Other exceptions send only a fixed text, so their message and stack trace stay
                // out of the reply.
                default:
                    responseResult.Errors = new List<string> { "Unhandled Exception" };
                    statusCode = StatusCodes.Status500InternalServerError;
                    break;
            }

            context.Response.StatusCode = statusCode;
            context.Response.ContentType = "application/json";
            var responseJson = responseResult.ToJson();
            await context.Response.WriteAsync(responseJson);
        }));


        return app;
    }
}
