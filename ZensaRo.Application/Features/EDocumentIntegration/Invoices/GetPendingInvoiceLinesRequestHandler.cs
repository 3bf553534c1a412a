/*
 * Fetches the line items of one pending invoice by its ID. It rejects IDs of zero or below, calls
 * p_EFatura_BeklemedeOlanFaturaKalemGetir, and returns the rows unchanged. Exceptions become a
 * failed Response.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class GetPendingInvoiceLinesRequestHandler : IRequestHandler<GetPendingInvoiceLinesRequest, Response<List<Dictionary<string, object>>>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public GetPendingInvoiceLinesRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<List<Dictionary<string, object>>>> Handle(GetPendingInvoiceLinesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // This check repeats the validator rule, so the handler still refuses bad IDs if
            // validation does not run.
            if (request.FaturaId <= 0)
            {
                return Response<List<Dictionary<string, object>>>.Fail("fatura_id gecerli bir deger olmalidir.");
            }

            // The parameter is passed as an anonymous object whose FaturaID member names the
            // procedure parameter.
            var result = await _storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
                "p_EFatura_BeklemedeOlanFaturaKalemGetir",
                new
                {
                    FaturaID = request.FaturaId
                });

            // The rows are materialized into a List, so an empty result yields an empty list
            // rather than a failure.
            return Response<List<Dictionary<string, object>>>.SuccessResult(result.Data.ToList());
        }
        catch (Exception ex)
        {
            return Response<List<Dictionary<string, object>>>.Fail($"Beklemedeki fatura kalemleri alinamadi: {ex.Message}");
        }
    }
}
