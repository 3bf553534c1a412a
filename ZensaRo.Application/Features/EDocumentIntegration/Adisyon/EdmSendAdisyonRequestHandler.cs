/*
 * Handles the adisyon upload. It resolves the endpoint with the same adisyon rules as the fetch
 * handler, forwards session, id, Base64 content and header fields to the operations client, and
 * returns its raw XML reply. A failure at any step, endpoint resolution included, is returned as a
 * failed response holding the exception message.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.EDocumentIntegration.Adisyon;

public class EdmSendAdisyonRequestHandler : IRequestHandler<EdmSendAdisyonRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmSendAdisyonRequestHandler(IEDocumentOperationsClient client, EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmSendAdisyonRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Argument order matters because the client takes several adjacent strings; swapping
            // AdisyonId and ContentBase64 would still compile but would send the wrong data.
            var rawXml = await _client.SendAdisyonAsync(
                _endpointResolver.ResolveAdisyon(request.Endpoint),
                request.SessionId,
                request.AdisyonId,
                request.ContentBase64,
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
            // Only the exception message is kept; inner exceptions are lost.
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
