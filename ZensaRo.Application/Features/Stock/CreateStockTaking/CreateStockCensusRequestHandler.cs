/*
 * Records a stock count by calling p_StokSayimKaydet with the request fields and the current
 * user's name, then returns the id the procedure yields. Before saving, it loads every count for
 * the same day through p_StokSayimGetir and checks whether this stock already has one. Both
 * branches call the same save procedure with the same parameters and differ only in reading the
 * scalar as int or decimal. Permission checks come first. Any exception, including a null date,
 * becomes a failed response with the Turkish unexpected-error text.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Stock.CreateStockTaking;

public class CreateStockCensusRequestHandler : IRequestHandler<CreateStockCensusRequest, Response<CreateStockCensusResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    private readonly IHttpContextAccessor _contextAccessor;
    public CreateStockCensusRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
        _contextAccessor = contextAccessor;
    }
    public async Task<Response<CreateStockCensusResponse>> Handle(CreateStockCensusRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The general stock right and the stock-count right are both required. A
            // ForbiddenException thrown here is caught below and returned as a failed response,
            // not rethrown.
            if (!_permission.UserPermissions.Stok) { throw new ForbiddenException(); }

            if (!_permission.UserPermissions.StokStokSayim) { throw new ForbiddenException(); }

            // The user name from the current request's claims becomes KayitYapanKullanici,
            // replacing anything the client put in CreatedByUser.
            var user = _contextAccessor.HttpContext.User.GetUserName();
            var userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var userFullName = _contextAccessor.HttpContext.User.GetFullName();
            var BranchId = _contextAccessor.HttpContext.User.GetBranchId();

            // The date is formatted as yyyy-MM-dd and parsed back, which drops the time, so a
            // value at 14:30 is saved as midnight of the same day. A null Date throws
            // InvalidOperationException, which the catch reports.
            Dictionary<string, object?> parametersbarcode = new Dictionary<string, object?>()
            {
                { "@ID",request.ID},
                { "@Tarih",Convert.ToDateTime(request.Date.Value.ToString("yyyy-MM-dd"))},
                { "@StokID",request.StockID},
                { "@Birim",request.Unit},
                { "@Miktar",request.Quantity},
                { "@TemelBirim",request.BaseUnit},
                { "@TemelMiktar",request.BaseQuantity},
                { "@DepoID",request.WarehouseID},
                { "@KayitYapanKullanici",user},
            };
            int stokSayimId = 0;

            // The lookup of that day's existing counts is filtered by the same midnight-truncated
            // date.
            Dictionary<string, object?> parameters = new Dictionary<string, object?>()
            {
                { "TARIH",Convert.ToDateTime(request.Date.Value.ToString("yyyy-MM-dd")) }
            };
            var stokTarih = await _storedProcedureRepository.ExecuteQueryAsync<StokSayimListesi>("p_StokSayimGetir",parameters);

            // A match means this stock already has a count on that day. If the lookup returns null
            // Data, Where throws ArgumentNullException and the catch reports it.
            var hasStokDate = stokTarih.Data.Where(z => z.StokID == request .StockID).Any();
            //Aynı Tarihte Stoğa Daha Önceden Kayıt Girilmişmi Kontrolü
            if (hasStokDate)
            {
                // This branch reads the scalar as int, and that value is the id.
                var com = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_StokSayimKaydet", parametersbarcode);
                if (!com.IsSuccess)
                {
                    return Response<CreateStockCensusResponse>.Fail(new string[] { $"Stok Sayim kaydı başarısız: {com.ErrorMessage}" });
                }
                stokSayimId = com.Data.First();
            }
            else
            {
                // Here the scalar is read as decimal. Convert.ToInt32 rounds half to even, so 7.5
                // becomes 8, and a value outside the int range throws OverflowException, which is
                // caught below.
                var com = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokSayimKaydet", parametersbarcode);
                if (!com.IsSuccess)
                {
                    return Response<CreateStockCensusResponse>.Fail(new string[] { $"Stok Sayim kaydı başarısız: {com.ErrorMessage}" });
                }
                stokSayimId = Convert.ToInt32(com.Data.First());
            }


            var response = new CreateStockCensusResponse
            {
                StockTakingId = stokSayimId
            };

            return Response<CreateStockCensusResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            return Response<CreateStockCensusResponse>.Fail(new string[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
