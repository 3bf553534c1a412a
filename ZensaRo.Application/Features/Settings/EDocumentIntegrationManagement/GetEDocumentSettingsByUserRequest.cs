/*
 * Loads the parameter settings for one user and flattens them into a name-to-value map. The
 * handler calls p_ParametrelerKullanici with the user value and receives each row as a dictionary.
 * Each row contributes its ParametreAdi column as a key and its Deger column as the value. The
 * resulting map is returned inside GetEDocumentSettingsByUserResponse, and any exception becomes a
 * failed Response.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationManagement;

public class GetEDocumentSettingsByUserRequest : IRequest<Response<GetEDocumentSettingsByUserResponse>>
{
    [JsonPropertyName("kullanici")]
    public required string Kullanici { get; set; }
}

public class GetEDocumentSettingsByUserResponse
{
    [JsonPropertyName("data")]
    public Dictionary<string, object> Data { get; set; } = new();
}

public class GetEDocumentSettingsByUserRequestHandler : IRequestHandler<GetEDocumentSettingsByUserRequest, Response<GetEDocumentSettingsByUserResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public GetEDocumentSettingsByUserRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<GetEDocumentSettingsByUserResponse>> Handle(GetEDocumentSettingsByUserRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            var result = await _storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
                "p_ParametrelerKullanici",
                new
                {
                    Kullanici = request.Kullanici
                });

            // Keys ignore case, so a later "ef_user" row overwrites an earlier "EF_User" row
            // instead of adding a second key.
            var normalizedData = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            foreach (var row in result.Data)
            {
                // Rows with no ParametreAdi column, or a null one, are skipped silently.
                if (!row.TryGetValue("ParametreAdi", out var rawName) || rawName is null)
                    continue;

                var name = rawName.ToString() ?? string.Empty;
                // Blank or whitespace-only names are skipped too, so no empty key is ever stored.
                if (string.IsNullOrWhiteSpace(name))
                    continue;

                // A missing Deger column leaves rawValue null, and the name is still stored, with
                // a null value.
                row.TryGetValue("Deger", out var rawValue);
                // The indexer, unlike Add, does not throw on duplicates: the last row for a name
                // wins.
                normalizedData[name] = rawValue;
            }

            return Response<GetEDocumentSettingsByUserResponse>.SuccessResult(new GetEDocumentSettingsByUserResponse
            {
                Data = normalizedData
            });
        }
        catch (Exception ex)
        {
            return Response<GetEDocumentSettingsByUserResponse>.Fail($"Kullanici ayarlari alinamadi: {ex.Message}");
        }
    }
}
