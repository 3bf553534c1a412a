/*
 * Deletes a group code by running p_GrupKodlariSil with the requested ID through
 * ExecuteScalarAsync. On success, the response echoes the requested ID rather than any value the
 * procedure returns. On failure, the repository's error message is passed through without a
 * prefix. Exceptions are caught and reported as failures with a fixed prefix and the exception
 * text.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.General.Entity;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.General.DeleteGroupCodes;

public class DeleteGroupCodesRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor)
        : IRequestHandler<DeleteGroupCodesRequest, Response<DeleteGroupCodesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    public async Task<Response<DeleteGroupCodesResponse>> Handle(DeleteGroupCodesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID }
            };
            var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_GrupKodlariSil", parameters);
            // The decimal scalar in result.Data is never read; only IsSuccess decides the outcome.
            if (result.IsSuccess)
            {
                var response = new DeleteGroupCodesResponse
                {
                    GroupID = request.ID
                };
                return Response<DeleteGroupCodesResponse>.SuccessResult(response);
            }
            else
            {
                return Response<DeleteGroupCodesResponse>.Fail([result.ErrorMessage]);
            }
        }
        catch (Exception ex)
        {
            return Response<DeleteGroupCodesResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
