/*
 * Turns a connector status description into its catalog resolution. The validator rejects blank
 * input. The handler trims the text, passes it to EdmConnectorStatusCatalog.Resolve, and copies
 * the resolution's fields into the response, echoing the trimmed text as the status key.
 */
using System.Text.Json.Serialization;
using ZensaRo.Application.Constants;
using ZensaRo.Application.Models;
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.EDocumentIntegration.Status;

public class ResolveEdmConnectorStatusRequest : IRequest<Response<ResolveEdmConnectorStatusResponse>>
{
    [JsonPropertyName("connector_status_description")]
    public required string ConnectorStatusDescription { get; set; }
}

public class ResolveEdmConnectorStatusRequestValidator : AbstractValidator<ResolveEdmConnectorStatusRequest>
{
    public ResolveEdmConnectorStatusRequestValidator()
    {
        // NotEmpty fails on null, empty and whitespace-only text, so input that passes validation
        // still has characters left after the handler trims it.
        RuleFor(x => x.ConnectorStatusDescription).NotEmpty();
    }
}

public class ResolveEdmConnectorStatusRequestHandler
    : IRequestHandler<ResolveEdmConnectorStatusRequest, Response<ResolveEdmConnectorStatusResponse>>
{
    public Task<Response<ResolveEdmConnectorStatusResponse>> Handle(
        ResolveEdmConnectorStatusRequest request,
        CancellationToken cancellationToken)
    {
        var key = request.ConnectorStatusDescription.Trim();
        var resolution = EdmConnectorStatusCatalog.Resolve(key);
        // The handler always returns a success result and completes synchronously. How an
        // unrecognised status is reported depends entirely on the resolution the catalog returns.
        return Task.FromResult(Response<ResolveEdmConnectorStatusResponse>.SuccessResult(
            new ResolveEdmConnectorStatusResponse
            {
                StatusKey = key,
                Meaning = resolution.Meaning,
                IsTerminal = resolution.IsTerminal,
                RequiresPolling = resolution.RequiresPolling,
                RecommendedAction = resolution.RecommendedAction
            }));
    }
}
