/*
 * Deletes one GIB invoice counter by id through p_GibFaturaSayaciSil. The handler sends only the
 * id and ignores whatever the repository call returns. Any run that does not throw yields success
 * with a fixed message; a thrown exception becomes a failed Response that carries its message.
 */
using System;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationManagement;

public class DeleteGibCounterRequest : IRequest<Response<DeleteGibCounterResponse>>
{
    [JsonPropertyName("id")]
    public required int Id { get; set; }
}

public class DeleteGibCounterResponse
{
    [JsonPropertyName("message")]
    public string Message { get; set; } = "GIB sayac silindi.";
}

public class DeleteGibCounterRequestHandler : IRequestHandler<DeleteGibCounterRequest, Response<DeleteGibCounterResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public DeleteGibCounterRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<DeleteGibCounterResponse>> Handle(DeleteGibCounterRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _storedProcedureRepository.ExecuteNonQueryAsync("p_GibFaturaSayaciSil",
                new
                {
                    ID = request.Id
                });

            // Success is reported even if no row matched the id, since the outcome of the
            // non-query is not examined.
            return Response<DeleteGibCounterResponse>.SuccessResult(new DeleteGibCounterResponse());
        }
        catch (Exception ex)
        {
            return Response<DeleteGibCounterResponse>.Fail($"GIB sayac silinemedi: {ex.Message}");
        }
    }
}
