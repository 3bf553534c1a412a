/*
 * Lists group codes of one type by calling p_GrupKodlariGetir with the requested type and mapping
 * each GrupKodlari row to a GroupCodesDto. A null or empty result is not returned as an empty
 * list. Instead it throws, and the handler's own catch turns that into a failed response, so
 * callers see "no matches" as an error. Every other exception ends the same way, as a failure
 * whose message is the exception text after a fixed prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.General.Entity;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.General.GetGroupCodes;

public class GetGroupCodesRequestHandler(
        IStoredProcedureRepository storedProcedureRepository)
        : IRequestHandler<GetGroupCodesRequest, Response<GetGroupCodesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;

    public async Task<Response<GetGroupCodesResponse>> Handle(GetGroupCodesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var parameters = new Dictionary<string, object>
            {
                { "Tur", request.Type }
            };

            var result = await _storedProcedureRepository.ExecuteQueryAsync<GrupKodlari>("p_GrupKodlariGetir", parameters);

            // Example: a type with no rows gives Data with zero items, so Any() is false, and the
            // exception below is thrown and then caught by this method's catch.
            if (result is null || result.Data is null || !result.Data.Any())
            {
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Each entity column is copied one-to-one into the DTO, moving from the procedure's
            // column names to the English property names.
            var data = result.Data.Select(x => new GroupCodesDto
            {
                GroupCodeId = x.GrupKodID,
                GroupCodeValue = x.GrupKod,
                GroupName = x.GrupIsim,
                Type = x.Tur,
                RecordDate = x.KayitTarihi,
                CreatedByUser = x.KayitYapanKullanici,
                Description1 = x.Aciklama1
            }).ToList();


            var response = new GetGroupCodesResponse
            {
                Data = data
            };

            return Response<GetGroupCodesResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            return Response<GetGroupCodesResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
