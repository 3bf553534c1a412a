/*
 * Finds one currency by its code in two stored-procedure calls. p_DovizlerGetir turns the code
 * into integer IDs, then p_Dovizler returns all currency rows, which are mapped to CurrencyDto and
 * kept only where the ID equals the first ID found. A code with no match throws GlobalException.
 * That exception, like the permission failure, is caught and returned as a failed Response with
 * the shared prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Currency.Dtos;
using ZensaRo.Application.Models.Currency.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Currency.GetCurrencyWithCode;

public class GetCurrencyWithCodeRequestHandler : IRequestHandler<GetCurrencyWithCodeRequest, Response<GetCurrencyWithCodeResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCurrencyWithCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<GetCurrencyWithCodeResponse>> Handle(GetCurrencyWithCodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Doviz)
            { throw new ForbiddenException(); }
            var parameters = new Dictionary<string, object>{
                            { "DovizKod", request.CurrencyCode },
                };

            // The result is read as a list of int, and only its first value is used later.
            StoredProcedureResult<int> sonuc = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_DovizlerGetir", parameters);

            // A null result, null data and empty data all count as not found, so the second query
            // never runs for an unknown code.
            if (sonuc == null || sonuc.Data == null || !sonuc.Data.Any())
            {
                throw new GlobalException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            var result = await _storedProcedureRepository.ExecuteQueryAsync<DovizKur>("p_Dovizler");

            int firstId = sonuc.Data.FirstOrDefault();
            int savedId = Convert.ToInt32(firstId);

            // The whole list is mapped before the filter runs. If the ID from the first query has
            // no row here, Data is an empty list but the Response is still a success.
            List<CurrencyDto> data = result.Data.Select(x => new CurrencyDto
            {
                CurrencyID = x.DovizID,
                CurrencyCode = x.DovizKod,
                CurrencyName = x.DovizIsim,
                Order = x.Sira,
                IsSelected = x.Sec,
                IsDeleted = x.Silindi,
                BuyRate = x.Alis,
                SellRate = x.Satis
            }).ToList().Where(z => z.CurrencyID == savedId).ToList();

            return Response<GetCurrencyWithCodeResponse>.SuccessResult(new GetCurrencyWithCodeResponse { Data = data });
        }
        catch (Exception ex)
        {
            return Response<GetCurrencyWithCodeResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
