/*
 * Lists every currency. After a permission check it runs p_Dovizler, copies each DovizKur row into
 * a CurrencyDto and returns the list in a success Response. Any exception, including the
 * permission one, is caught and returned as a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Currency.Dtos;
using ZensaRo.Application.Models.Currency.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Currency.GetCurrency;

public class GetCurrencyRequestHandler : IRequestHandler<GetCurrencyRequest, Response<GetCurrencyResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCurrencyRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<GetCurrencyResponse>> Handle(GetCurrencyRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The ForbiddenException thrown here lands in the catch below, so a caller without the
            // Doviz flag gets a failed Response carrying the exception message.
            if (!_permission.UserPermissions.Doviz)
            { throw new ForbiddenException(); }
          
            var result = await _storedProcedureRepository.ExecuteQueryAsync<DovizKur>("p_Dovizler");
            // The list keeps the procedure's row order, and an empty result gives an empty Data
            // list; a null Data throws inside Select and ends up in the catch.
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
            }).ToList();

            return Response<GetCurrencyResponse>.SuccessResult(new GetCurrencyResponse { Data = data });
        }
        catch (Exception ex)
        {
            return Response<GetCurrencyResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
