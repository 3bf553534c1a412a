/*
 * Updates up to three purchase prices and three sale prices of one stock item, writing only the
 * prices that were sent. The handler checks two permissions and validates the stock id. It loads
 * the stock record to get its unit code and resolves a display name for that unit. After that it
 * calls a local function once for each of the six price slots, in a fixed order. For each slot the
 * function looks up the existing price row, merges its stored details with the new value and calls
 * p_StokFiyatKaydet. Any failed save throws and ends the whole request as a Fail response.
 */
using System;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Repositories;
using ZensaRo.Domain.Interfaces;
using MediatR;
using System.Threading.Tasks;
 using ZensaRo.Application.Exceptions;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using ZensaRo.Application.Services;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Stock.UpdateStockPrices
{
    public class UpdateStockPricesRequest : IRequest<Response<UpdateStockPricesResponse>>
    {
        /// <summary>
        /// Must be a positive id of an existing stock record. Zero or a negative value is rejected
        /// before any database call.
        /// </summary>
        [SwaggerSchema("StokID", Nullable = false)]
        public int StockId { get; set; }

        /// <summary>
        /// Each price is optional. Null or zero leaves that slot as it is.
        /// </summary>
        [SwaggerSchema("Alış Fiyat 1", Nullable = true)]
        public decimal? PurchasePrice1 { get; set; }

        [SwaggerSchema("Alış Fiyat 2", Nullable = true)]
        public decimal? PurchasePrice2 { get; set; }

        [SwaggerSchema("Alış Fiyat 3", Nullable = true)]
        public decimal? PurchasePrice3 { get; set; }

        [SwaggerSchema("Satış Fiyat 1", Nullable = true)]
        public decimal? SalePrice1 { get; set; }

        [SwaggerSchema("Satış Fiyat 2", Nullable = true)]
        public decimal? SalePrice2 { get; set; }

        [SwaggerSchema("Satış Fiyat 3", Nullable = true)]
        public decimal? SalePrice3 { get; set; }
    }

    public class UpdateStockPricesRequestHandler : IRequestHandler<UpdateStockPricesRequest, Response<UpdateStockPricesResponse>>
    {
private readonly IStoredProcedureRepository _iStoredProcedureRepository;
private readonly IStockRepository _iStockRepository;
        private readonly UserPermissionService _permission;
        private readonly IHttpContextAccessor _contextAccessor;

        public UpdateStockPricesRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            IStockRepository stockRepository,
            UserPermissionService permission,
            IHttpContextAccessor contextAccessor)
        {
            _iStoredProcedureRepository = storedProcedureRepository;
            _iStockRepository = stockRepository;
            _permission = permission;
            _contextAccessor = contextAccessor;
        }

        public async Task<Response<UpdateStockPricesResponse>> Handle(UpdateStockPricesRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (_permission.UserPermissions.Stok != true)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.StokStokFiyatListesi)
                {
                    throw new ForbiddenException();
                }

                // This is the first rejection that needs no database call, so an id of 0 fails
                // here without querying.
                if (request.StockId <= 0)
                {
                    throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Geçerli bir StokID göndermelisiniz.");
                }

                // The lookup returns a collection. Only its first element is used, and a null
                // collection is treated like an empty one.
                var stockList = await _iStockRepository.GetByStockIdAsync(request.StockId);
                var stockData = stockList?.FirstOrDefault();
                if (stockData == null)
                {
                    throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Gönderilen StokID için stok kaydı bulunamadı.");
                }

                // The stock's own unit code keys every price lookup. It is also the fallback unit
                // name when no unit record or no non-blank BirimAdi is found.
                var unitCode = stockData.OlcuBirimi;
                var unitName = unitCode;

                var unitModel = await _iStockRepository.GetByUnitsOfMeasurementModelUnitCodeAsync(unitCode);
                if (unitModel != null && !string.IsNullOrWhiteSpace(unitModel.BirimAdi))
                {
                    unitName = unitModel.BirimAdi;
                }

                // With no HTTP context or user, an empty user name is written to every price
                // record.
                var userName = _contextAccessor.HttpContext?.User?.GetUserName() ?? string.Empty;

                // The saves run one after another. If one of them throws, the slots after it are
                // never tried and the request ends in the catch block.
                await SavePriceIfChangedAsync(request.PurchasePrice1, "A", 1);
                await SavePriceIfChangedAsync(request.PurchasePrice2, "A", 2);
                await SavePriceIfChangedAsync(request.PurchasePrice3, "A", 3);

                await SavePriceIfChangedAsync(request.SalePrice1, "S", 1);
                await SavePriceIfChangedAsync(request.SalePrice2, "S", 2);
                await SavePriceIfChangedAsync(request.SalePrice3, "S", 3);

                return Response<UpdateStockPricesResponse>.SuccessResult(new UpdateStockPricesResponse
                {
                    StockId = request.StockId,
                    IsSuccess = true,
                    Message = "Stok fiyatları başarıyla güncellendi."
                });

                // A local function, so it can reach request, unitCode, unitName and userName from
                // the enclosing scope; tip is "A" or "S" and sira is the slot number from 1 to 3.
                async Task SavePriceIfChangedAsync(decimal? newPrice, string tip, int sira)
                {
                    // Zero counts as "not sent", so this endpoint can never set a price to 0. A
                    // PurchasePrice1 of 0 skips the A/1 slot completely.
                    if (newPrice.HasValue == false || newPrice.Value == 0)
                    {
                        return;
                    }

                    // Finds the current price row for this stock, type, slot and the stock's unit
                    // code. It may return null.
                    var currentPriceData = await _iStockRepository.GetStockPriceUpdateLookupAsync(request.StockId, tip, sira, unitCode);
                    // Only a positive existing id is passed on; a null row or an id of 0 or below
                    // becomes -1. A found row with id 57 sends 57, and no row sends -1.
                    var stokFiyatId = (currentPriceData?.StokFiyatID ?? 0) > 0 ? currentPriceData!.StokFiyatID : -1;

                    // Values stored on an existing row are carried over: currency, unit code and
                    // name, source type and margin. Defaults are used only when no row exists. The
                    // currency is trimmed and upper-cased, so " usd " becomes "USD", and a blank
                    // one becomes "TL". Fiyat and Tutar both get the new price.
                    var parameters = new Dictionary<string, object>
                    {
                        { "@StokFiyatID", stokFiyatId },
                        { "@StokID", request.StockId },
                        { "@Sira", sira },
                        { "@DovizKod", string.IsNullOrWhiteSpace(currentPriceData?.DovizKod) ? "TL" : currentPriceData!.DovizKod.Trim().ToUpperInvariant() },
                        { "@Fiyat", newPrice.Value },
                        { "@Tutar", newPrice.Value },
                        { "@BirimKodu", currentPriceData?.BirimKodu ?? unitCode },
                        { "@BirimAdi", currentPriceData?.BirimAdi ?? unitName },
                        { "@Tip", tip },
                        { "@KaynakTuru", currentPriceData?.KaynakTuru ?? 0 },
                        { "@KarMarji", currentPriceData?.KarMarji ?? 0m },
                        { "@KayitYapanKullanici", userName }
                    };

                    // Only IsSuccess is checked; the integer the procedure returns is not used.
                    var saveResult = await _iStoredProcedureRepository.ExecuteScalarAsync<int>("p_StokFiyatKaydet", parameters);
                    if (!saveResult.IsSuccess)
                    {
                        // This is thrown inside the local function and caught by the handler's
                        // catch block. The caller gets a Fail response that carries this text and
                        // the procedure's error message.
                        throw new System.Exception("Stok fiyat kaydı başarısız: " + saveResult.ErrorMessage);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Permission, validation and save failures all end here and become a Fail response
                // holding the exception message.
                return Response<UpdateStockPricesResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// On success, IsSuccess is always true and StockId repeats the request's id.
    /// </summary>
    public class UpdateStockPricesResponse
    {
        public int StockId { get; set; }
        public bool IsSuccess { get; set; }
        public string? Message { get; set; }
    }
}
