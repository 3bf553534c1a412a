/*
 * Lists GIB invoice counters filtered by counter type and year. The handler passes both strings
 * unchanged to p_GibFaturaSayaciGetir. It returns the rows as a list of column-name dictionaries
 * without reshaping them. An exception becomes a failed Response that carries its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationManagement;

public class ListGibCounterRequest : IRequest<Response<List<Dictionary<string, object>>>>
{
    [JsonPropertyName("sayac_tipi")]
    public required string SayacTipi { get; set; }

    [JsonPropertyName("yil")]
    public required string Yil { get; set; }
}

public class ListGibCounterRequestHandler : IRequestHandler<ListGibCounterRequest, Response<List<Dictionary<string, object>>>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public ListGibCounterRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<List<Dictionary<string, object>>>> Handle(ListGibCounterRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            var result = await _storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
                "p_GibFaturaSayaciGetir",
                new
                {
                    SayacTipi = request.SayacTipi,
                    Yil = request.Yil
                });

            // An empty result gives a successful empty list; each row's keys are exactly the
            // procedure's column names.
            return Response<List<Dictionary<string, object>>>.SuccessResult(result.Data.ToList());
        }
        catch (Exception ex)
        {
            return Response<List<Dictionary<string, object>>>.Fail($"GIB sayac listesi alinamadi: {ex.Message}");
        }
    }
}
