/*
 * Handles a required-fields request by calling the p_ZorunluAlanGetir stored procedure with the
 * module name. Each returned ZorunluAlanlar row is mapped to a RequiredFieldsDto. The mapped list
 * is wrapped in GetRequiredFieldsResponse and returned as a success. Any exception along the way
 * is turned into a failed response instead of escaping the handler.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.General.Entity;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using System.Text.Json;

namespace ZensaRo.Application.Features.General.GetRequiredFields;

public class GetRequiredFieldsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IGeneralRepository generalRepository)
        : IRequestHandler<GetRequiredFieldsRequest, Response<GetRequiredFieldsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    public async Task<Response<GetRequiredFieldsResponse>> Handle(GetRequiredFieldsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The key must match the procedure's parameter name, so it keeps the procedure's
            // spelling while the request property uses an English name.
            var parameters = new Dictionary<string, object>
            {
                { "Modul", request.Module }
            };
            var result = await _storedProcedureRepository.ExecuteQueryAsync<ZorunluAlanlar>("p_ZorunluAlanGetir", parameters);
            // If Data is null, this Select throws, and the catch below reports it as a failed
            // response.
            var data = result.Data.Select(x => new RequiredFieldsDto
            {
                ID = x.ID,
                Module = x.Modul,
                ControlName = x.KontrolIsmi
            }).ToList();

            var response = new GetRequiredFieldsResponse
            {
                Data = data
            };

            return Response<GetRequiredFieldsResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The exception message is appended to a fixed prefix, so repository and mapping
            // errors reach the caller as response text rather than as a thrown exception.
            return Response<GetRequiredFieldsResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
