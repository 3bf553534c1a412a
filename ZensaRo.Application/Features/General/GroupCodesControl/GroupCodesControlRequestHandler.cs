/*
 * Counts how often a group code of a given type is used by running p_GrupKodlariKontrol and
 * returning its first integer result. When the repository reports a failure, its ErrorMessage is
 * passed through. Exceptions become a failure message with a generic prefix.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.Group.Entity;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.General.GroupCodesControl;

public class GroupCodesControlRequestHandler : IRequestHandler<GroupCodesControlRequest, Response<GroupCodesControlResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    
    public GroupCodesControlRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }
    
    public async Task<Response<GroupCodesControlResponse>> Handle(GroupCodesControlRequest request, CancellationToken cancellationToken)
    {
        try
        {
            
            // The Id is always sent as -1, together with the caller's type and code.
            var parameters = new Dictionary<string, object>()
            {
                { "Id", -1 },
                { "Tur", request.Type },
                { "GrupKod", request.GroupCode }
            };
            var dt = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_GrupKodlariKontrol",parameters);
            if (dt.IsSuccess)
            {
                
                // FirstOrDefault on an empty result gives 0, so a query that returns no rows
                // yields a count of 0.
                var count = dt.Data.FirstOrDefault();
                return Response<GroupCodesControlResponse>.SuccessResult(new GroupCodesControlResponse
                {
                  Count =  count
                });
            }
            
            return Response<GroupCodesControlResponse>.Fail(new[] { dt.ErrorMessage });

        }
        catch (Exception ex)
        {
            return Response<GroupCodesControlResponse>.Fail(
                new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" }
            );
        }
    }
}
