/*
 * Handles the adisyon fetch. It resolves the endpoint, passes every request field unchanged to the
 * operations client, and wraps the returned XML text in a success response. Any exception,
 * including a missing endpoint, becomes a failed response that carries only the exception message,
 * so callers never see a thrown error.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.EDocumentIntegration.Adisyon;

public class EdmGetAdisyonRequestHandler : IRequestHandler<EdmGetAdisyonRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmGetAdisyonRequestHandler(IEDocumentOperationsClient client, EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmGetAdisyonRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The endpoint is resolved inside the try block, so a missing endpoint is reported
            // through the catch below rather than thrown to the caller.
            var rawXml = await _client.GetAdisyonAsync(
                _endpointResolver.ResolveAdisyon(request.Endpoint),
                request.SessionId,
                request.StartDate,
                request.EndDate,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = rawXml
            });
        }
        catch (Exception ex)
        {
            // The stack trace and inner exceptions are dropped; only the top-level message reaches
            // the caller.
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
