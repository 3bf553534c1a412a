/*
 * Looks up group codes through the p_GrupKoduGetir procedure, filtered by kind, code and type, and
 * maps each row to a GroupCode DTO. An empty result raises GroupCodeDoesNotExistsException. The
 * method's own catch turns that, like every other error, into a failed Response with a generic
 * prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Group.GetGroup;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Group.Dtos;
using ZensaRo.Application.Models.Group.Entity;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Group.GetGroupCode;

public class GetGroupCodeRequestHandler : IRequestHandler<GetGroupCodeRequest,
    Response<GetGroupCodeResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public GetGroupCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<GetGroupCodeResponse>> Handle(GetGroupCodeRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // Nullable filters are passed to the procedure as they are. Type is 0 unless the
            // caller overrides it.
            var parameters = new Dictionary<string, object>
            {
                { "Tur", request.Kind },
                { "GrupKod", request.GroupCode },
                { "Tip", request.Type }
            };

            var dt = await _storedProcedureRepository.ExecuteQueryAsync<GrupKodu>("p_GrupKoduGetir", parameters);
            // A null wrapper, null data and an empty list are all treated as no match.
            if (dt == null || dt.Data == null || !dt.Data.Any())
            {
                throw new GroupCodeDoesNotExistsException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Only the ID, code and name columns are copied, and row order is kept.
            var groupCodes = dt.Data.Select(x => new GroupCode
            {
                GroupCodeID = x.GrupKodID,
                Code = x.GrupKod,
                Name = x.GrupIsim
            }).ToList();


            return Response<GetGroupCodeResponse>
                .SuccessResult(new GetGroupCodeResponse
                {
                    Data = groupCodes
                });
        }
        catch (Exception ex)
        {
            return Response<GetGroupCodeResponse>.Fail(
                new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" }
            );
        }
    }
}
