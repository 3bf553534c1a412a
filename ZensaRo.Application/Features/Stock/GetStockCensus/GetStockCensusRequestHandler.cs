/*
 * Builds the stock count list for a given date. After checking the StokStokSayim permission, it
 * loads the general module parameters through p_StokParametreleri into an IDGenelParametreler,
 * then runs p_StokSayimGetir for the requested date and maps each row to a StockCountingDto. Of
 * all the loaded parameters, only DovizKullan is read afterwards. When it is false, each row's
 * BaseQuantity is replaced by the balance of its warehouse (none counts as 0) taken from the stock
 * repository at the request date combined with the current time of day. Any exception comes back
 * as a failed Response with its message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System.Data;

namespace ZensaRo.Application.Features.Stock.GetStockCensus;

public class GetStockCensusRequestHandler : IRequestHandler<GetStockCensusRequest, Response<GetStockCensusResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService Permission;
    private readonly IStockRepository _stockRepository;

    public GetStockCensusRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        Permission = permission;
        _stockRepository = stockRepository;
    }

    public async Task<Response<GetStockCensusResponse>> Handle(GetStockCensusRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The permission check comes first, so a refused user causes no database calls. The
            // ForbiddenException is returned as a failure message by the catch below.
            if (!Permission.UserPermissions.StokStokSayim) throw new ForbiddenException();

            var parameters = new Dictionary<string, object>
            {
                { "Modul", "Genel" }
            };

            // Starts from the DTO's default values, and only parameters found below with a
            // non-empty value change them.
            var parameterDto = new IDGenelParametreler();
            // Stored procedure'ü çalıştır
            var ddParameter = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", parameters);

            // Each parameter row is matched by its ParametreAdi. Names not listed in the switch
            // are ignored, and if a name appears twice the later row overwrites the earlier one.
            foreach (var nextParameter in ddParameter.Data)
            {
                // A null or empty value is skipped, so that setting keeps its default instead of
                // becoming false or empty text.
                string parameterValue = nextParameter.Deger?.ToString();
                if (string.IsNullOrEmpty(parameterValue)) continue;

                // Parametre adlarına göre eşleştirme yap
                switch (nextParameter.ParametreAdi)
                {
                    // Flag settings become true only for the exact text "E". Any other text,
                    // including a lowercase "e", sets them to false.
                    case "RehberdeFiyatGoster":
                        parameterDto.StokRehberdeFiyatGoster = (parameterValue == "E");
                        break;
                    case "PlasiyerUygulamasi":
                        parameterDto.PlasiyerUygulamasi = (parameterValue == "E");
                        break;
                    case "DovizKullan":
                        parameterDto.DovizKullan = (parameterValue == "E");
                        break;
                    case "DovizHareketineIsle":
                        parameterDto.DovizHareketineIsle = (parameterValue == "E");
                        break;
                    case "AnlikAramaCari":
                        parameterDto.AnlikAramaCari = (parameterValue == "E");
                        break;
                    case "AnlikAramaStok":
                        parameterDto.AnlikAramaStok = (parameterValue == "E");
                        break;
                    // Colour and database settings are copied as raw text without any check.
                    case "RenkIrsaliye":
                        parameterDto.RenkIrsaliye = parameterValue;
                        break;
                    case "RenkFatura":
                        parameterDto.RenkFatura = parameterValue;
                        break;
                    case "RenkSiparis":
                        parameterDto.RenkSiparis = parameterValue;
                        break;
                    // The parameter name RenkTalepTeklif is stored into the RenkTalep property.
                    case "RenkTalepTeklif":
                        parameterDto.RenkTalep = parameterValue;
                        break;
                    case "RenkIade":
                        parameterDto.RenkIade = parameterValue;
                        break;
                    case "RenkKonsinye":
                        parameterDto.RenkKonsinye = parameterValue;
                        break;
                    case "RenkProforma":
                        parameterDto.RenkProforma = parameterValue;
                        break;
                    case "RenkHizliSatis":
                        parameterDto.RenkHizliSatis = parameterValue;
                        break;
                    case "RenkRestaurant":
                        parameterDto.RenkRestaurant = parameterValue;
                        break;
                    case "IkinciVeritabanı":
                        parameterDto.IkinciVeritabani = parameterValue;
                        break;
                }
            }

            // Formatting the date as yyyy-MM-dd and parsing it back drops the time part, so a
            // request time of 14:30 becomes midnight of the same day.
            var parameters2 = new Dictionary<string, object>
                {
                    { "TARIH", Convert.ToDateTime(request.Date.ToString("yyyy-MM-dd")) }
                };
            var dd = await _storedProcedureRepository.ExecuteQueryAsync<StokSayimListesi>("p_StokSayimGetir", parameters2);

            // Maps each row one to one. Quantity and BaseQuantity may be overwritten in the loop
            // below.
            var dtoList = dd.Data.Select(x => new StockCountingDto
            {
                ID = x.ID,
                Date = x.Tarih,
                StockID = x.StokID,
                Unit = x.Birim,
                Quantity = x.Miktar,
                BaseUnit = x.TemelBirim,
                BaseQuantity = x.TemelMiktar,
                WarehouseID = x.DepoID,
                WarehouseCode = x.Depo,
                CreatedDate = x.KayitTarihi,
                CreatedByUser = x.KayitYapanKullanici,
                UpdatedDate = x.DuzenlemeTarihi,
                UpdatedByUser = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedDate = x.SilinenTarih,
                DeletedByUser = x.SilenKullanici,
                Barcode = x.Barkod,
                StockCode = x.StokKod,
                StockName = x.StokIsim,
            }).ToList();

            // When currency use is on, the rows are returned exactly as the procedure delivered
            // them, with no balance lookup.
            Boolean useDovizChk = parameterDto.DovizKullan;

            if (!useDovizChk)
            {
                // Rows are handled one at a time with one awaited repository call each, so the
                // time taken grows with the number of rows.
                foreach (var nextListItem in dtoList)
                {
                    // Joins the request date's long date text with the current long time text and
                    // parses the result back. For example, the requested day with a current time
                    // of 16:05:12 gives that day at 16:05:12. The value is rebuilt for every row.
                    DateTime currentDate = Convert.ToDateTime(request.Date.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                    // StockID.Value throws when a row has no StockID. The catch then fails the
                    // whole request instead of skipping that row.
                    var stockBalance = await _stockRepository.GetByStockTakingBalanceAsync(nextListItem.StockID.Value, nextListItem.WarehouseID ?? 0, currentDate);

                    decimal itemQty = nextListItem.Quantity ?? 0;

                    // BaseQuantity now holds the looked-up balance instead of the row's
                    // TemelMiktar.
                    nextListItem.BaseQuantity = stockBalance;
                    // Writing back itemQty turns a null Quantity into 0 in the result.
                    nextListItem.Quantity = itemQty;
                }
            }

            return Response<GetStockCensusResponse>.SuccessResult(new GetStockCensusResponse()
            {
                Data = dtoList
            });
        }
        catch (Exception ex)
        {
            // Every failure in the method, including the permission and parameter steps, ends here
            // as a message.
            return Response<GetStockCensusResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
