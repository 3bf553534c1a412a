/*
 * Answers the stock list query after two permission checks. It builds one parameter set from the
 * request and the caller's claims and runs the p_StokListesi_StokListele stored procedure. Over
 * those rows it lays the newest purchase and sale prices per stock id, then loads each stock's
 * documents one stock at a time. Paging totals come from a second call of the same procedure with
 * the same filters and every row on one page. Every exception, including a denied
 * permission and an empty result, is caught and returned as a failed Response carrying its
 * message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using System.Text.RegularExpressions;

namespace ZensaRo.Application.Features.Stock.StockListProcess;

public class GetStockListRequestHandler : IRequestHandler<GetStockListRequest, Response<GetStockListResponse>>
{
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly UserPermissionService permission;
    private readonly IStockRepository stockRepository;
    private readonly IHttpContextAccessor httpContextAccessor;
    private readonly Domain.Repositories.IGeneralRepository generalRepository;

    public GetStockListRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository, IHttpContextAccessor contextAccessor, Domain.Repositories.IGeneralRepository generalRepository)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.permission = permission;
        this.stockRepository = stockRepository;
        this.httpContextAccessor = contextAccessor;
        this.generalRepository = generalRepository;
    }

    public async Task<Response<GetStockListResponse>> Handle(GetStockListRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags are required. The ForbiddenException is caught by the outer catch and
            // returned as a failed Response like any other error.
            if (!permission.UserPermissions.Stok) { throw new ForbiddenException(); }
            if (!permission.UserPermissions.StokStokKartiGor) { throw new ForbiddenException(); }

            // The @Sube filter below takes branchID from the caller's claims, so the list is
            // scoped to the user's branch. Outside an HTTP request HttpContext is null, and the
            // handler then returns a failed Response.
            var userName = httpContextAccessor.HttpContext.User.GetUserName();
            var userID = httpContextAccessor.HttpContext.User.GetUserIdValue();
            var userFullName = httpContextAccessor.HttpContext.User.GetFullName();
            var branchID = httpContextAccessor.HttpContext.User.GetBranchId();

            string siralamaMetni = "";
            // The column name is placed directly into the ORDER BY text, so it must consist only
            // of word characters and dots up to the very end; \z also rejects a trailing newline.
            // For example, "StokKod" with "DESC" gives " Order By  StokKod DESC", while
            // "StokKod;--" fails the match and an empty string is sent.
            if (!string.IsNullOrEmpty(request.SortColumn) && Regex.IsMatch(request.SortColumn, @"^[\w\.]+\z"))
            {
                string direction = string.Equals(request.isAscDsc, "ASC", StringComparison.OrdinalIgnoreCase) || string.Equals(request.isAscDsc, "DESC", StringComparison.OrdinalIgnoreCase) ? request.isAscDsc : "";
                siralamaMetni = " Order By ";
                siralamaMetni += " " + request.SortColumn + " " + direction;
            }

            // Callers number pages from 1, but the procedure gets a zero-based index: PageNumber 0
            // or 1 both send @Sayfa 0, and 3 sends 2. A null PageNumber stays null, and .Value
            // then throws.
            int? pageNumber = (request.PageNumber == 0 ? 1 : request.PageNumber);
            // Keys must match the procedure's parameter names. Null filters are passed as null
            // values, and only the dates, Description1 and InactiveDays get fallbacks here.
            var parameters = new Dictionary<string, object>
                {
                    { "@Sayfa", pageNumber.Value - 1 },
                    { "@Gosterim", request.PageSize },
                    { "@Durum", request.Status},
                    { "@Sube", branchID },
                    { "@Kod", request.Code },
                    { "@Kod2", request.Code2 },
                    { "@Isim", request.Name},
                    { "@Barkod", request.Barcode },
                    { "@UreticiKodu", request.ManufacturerCode },
                    { "@GrupKodu1", request.GroupCode1 },
                    { "@GrupKodu2", request.GroupCode2 },
                    { "@GrupKodu3", request.GroupCode3 },
                    { "@GrupKodu4", request.GroupCode4 },
                    { "@GrupKodu5", request.GroupCode5 },
                    { "@GrupKodu6", request.GroupCode6 },
                    { "@KilitliOlanlar", request.LockedOnes},
                    { "@BaslangicTarihi", request.StartDate ?? "00010101" },
                    { "@BitisTarihi", request.EndDate ?? "00010101" },
                    { "@KaydedenKullanici", request.CreatedByUser},
                    { "@DuzenleyenKullanici", request.UpdatedByUser },
                    { "@SilinenKayitlariGoster", request.ShowDeletedRecords },
                    { "@Bakiye1", request.Balance1 },
                    { "@Bakiye2", request.Balance2 },
                    { "@Aciklama1", request.Description1 ?? ""},
                    { "@TeraziUrunu", request.ScaleProduct},
                    { "@SiralamaMetni", siralamaMetni},
                    { "@BakiyeGosterme", request.HideBalance},
                    { "@MarkaID", request.BrandId },
                    { "@ModelID", request.ModelId },
                    { "@IslemGormeyenGun", request.InactiveDays ?? "0" }
                };

            // Filtering, paging and the ordering text all go to this one procedure call, and the
            // handler filters nothing itself.
            var result = await storedProcedureRepository.ExecuteQueryDynamicAsync<StokListesi>("p_StokListesi_StokListele", parameters);

            // A null result or an empty row set counts as an error. Because the exception is
            // caught below, an empty page reaches the caller as a failed Response with the
            // no-records message, not as an empty list.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            }

            // Rows without a StokID are left out of the price lookup and so keep the prices the
            // procedure returned.
            var stockIds = result.Data
                .Where(s => s.StokID.HasValue)
                .Select(s => s.StokID.Value)
                .ToList();

            IReadOnlyDictionary<int, StockLatestPrices> latestPrices;
            // A failing price lookup is swallowed. The list is still returned, with every price
            // falling back to the procedure's own columns.
            try
            {
                latestPrices = await stockRepository.GetLatestPricesByStockIdsAsync(stockIds);
            }
            catch
            {
                latestPrices = new Dictionary<int, StockLatestPrices>();
            }

            // Each price takes the newest value when latestPrices holds the stock's id. Otherwise
            // it uses the row's own price, with null read as 0. For example, a row with StokID 7
            // that is absent from the map and has AlisFiyat1 null gets PurchasePrice1 0. A null
            // StokID is looked up as key 0.
            List<StockListDto> dtoList = result.Data.Select(stock => new StockListDto
            {

                Order = stock.Sira,
                StockID = stock.StokID,
                Status = stock.Durumu,
                RecordDate = stock.KayitTarihi,
                StockCode = stock.StokKod,
                StockName = stock.StokIsim,
                Barcode = stock.Barkod,
                MeasurementUnit = stock.OlcuBirimi,
                Balance = stock.Bakiye,
                DomesticProductionImage = stock.YerliUretimResim,
                ProductionPlaceName = stock.UretimYeriAdi,
                GroupCode1 = stock.GrupKodu1,
                GroupName1 = stock.GrupIsim1,
                GroupCode2 = stock.GrupKodu2,
                GroupName2 = stock.GrupIsim2,
                GroupCode3 = stock.GrupKodu3,
                GroupName3 = stock.GrupIsim3,
                GroupCode4 = stock.GrupKodu4,
                GroupName4 = stock.GrupIsim4,
                GroupCode5 = stock.GrupKodu5,
                GroupName5 = stock.GrupIsim5,
                GroupCode6 = stock.GrupKodu6,
                GroupName6 = stock.GrupIsim6,
                GroupCode1ID = stock.GrupKodu1ID,
                GroupCode2ID = stock.GrupKodu2ID,
                GroupCode3ID = stock.GrupKodu3ID,
                GroupCode4ID = stock.GrupKodu4ID,
                GroupCode5ID = stock.GrupKodu5ID,
                GroupCode6ID = stock.GrupKodu6ID,
                Description1 = stock.Aciklama1,
                Description2 = stock.Aciklama2,
                Description3 = stock.Aciklama3,
                Description4 = stock.Aciklama4,
                BrandID = stock.MarkaID,
                ModelID = stock.ModelID,
                ColorID = stock.RenkID,
                PurchasePrice1 = latestPrices.TryGetValue(stock.StokID ?? 0, out var prices) ? prices.AlisFiyat1 : (stock.AlisFiyat1 ?? 0),
                PurchasePrice2 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.AlisFiyat2 : (stock.AlisFiyat2 ?? 0),
                PurchasePrice3 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.AlisFiyat3 : (stock.AlisFiyat3 ?? 0),
                PurchasePrice4 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.AlisFiyat4 : (stock.AlisFiyat4 ?? 0),
                SalePrice1 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.SatisFiyat1 : (stock.SatisFiyat1 ?? 0),
                SalePrice2 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.SatisFiyat2 : (stock.SatisFiyat2 ?? 0),
                SalePrice3 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.SatisFiyat3 : (stock.SatisFiyat3 ?? 0),
                SalePrice4 = latestPrices.TryGetValue(stock.StokID ?? 0, out prices) ? prices.SatisFiyat4 : (stock.SatisFiyat4 ?? 0),
                VATPurchase = stock.KdvAlis,
                VATSale = stock.KdvSatis,
                OIV = stock.Oiv,
                SCT = stock.Otv,
                SCTPrice = stock.OtvFiyat,
                WithholdingNumerator = stock.TevkifatPay,
                WithholdingDenominator = stock.TevkifatPayda,
                PurchaseDiscount1 = stock.IskontoAlis1,
                PurchaseDiscount2 = stock.IskontoAlis2,
                PurchaseDiscount3 = stock.IskontoAlis3,
                PurchaseDiscount4 = stock.IskontoAlis4,
                SalesDiscount1 = stock.IskontoSatis1,
                SalesDiscount2 = stock.IskontoSatis2,
                SalesDiscount3 = stock.IskontoSatis3,
                SalesDiscount4 = stock.IskontoSatis4,
                MaturityDay = stock.VadeGunu,
                MinimumStock = stock.MinimumStok,
                MaximumStock = stock.MaxsimumStok,
                LimitWarning = stock.LimitUyarisi,
                StopOperationOutsideLimit = stock.LimitDisindaIslemiDurdur,
                NegativeBalanceWarning = stock.EksiBakiyeUyarisi,
                StopOperationInNegativeBalance = stock.EksiBakiyedeIslemiDurdur,
                LockStock = stock.StokKilitle,
                CreatedBy = stock.KayitYapanKullanici,
                ModifiedBy = stock.DuzenlemeYapanKullanici,
                ModifiedDate = stock.DuzenlemeTarihi,
                Deleted = stock.Silindi,
                DeletedBy = stock.SilenKullanici,
                DeletedDate = stock.SilinenTarih,
                SerialPrefix = stock.SeriOnDeger,
                UseSerialOnEntry = stock.GiristeSeriKullan,
                UseSerialOnExit = stock.CikistaSeriKullan,
                ManufacturerCode = stock.UreticiKodu,
                StockInfo = stock.StokBilgi,
                Service = stock.Hizmet,
                ScaleProduct = stock.TeraziUrunu,
                DomesticProduction = stock.YerliUretim,
                Brand = stock.Marka,
                Model = stock.Model,
            }).ToList();

            // Runs one awaited documents query per listed stock, in sequence, so a page of 10 rows
            // makes 10 calls. dto.StockID.Value throws for a row without a StokID, which turns the
            // whole response into a failure.
            foreach (var dto in dtoList)
            {
                var Data = await generalRepository.GetByBelgelerAsync(dto.StockID.Value, "Stok");

                // DocumentContent carries each document's Belge value, so the list response
                // includes the document content itself.
                dto.DocumentsDto = Data.Select(x => new DocumentsDto
                {
                    DocumentID = x.BelgeID,
                    DocumentName = x.BelgeIsmi,
                    Description = x.Aciklama,
                    DocumentType = x.BelgeTuru,
                    CreatedByUser = x.KayitYapanKullanici,
                    CreatedDate = x.KayitTarihi,
                    ModifiedByUser = x.DuzenlemeYapanKullanici,
                    ModifiedDate = x.DuzenlemeTarihi,
                    DocumentContent = x.Belge,
                    ID = x.ID,
                    Module = x.Modul
                }).ToList();
            }


            // The same procedure with the same filters and every row on one page, so TotalCount
            // is the size of the filtered set. A failed count fails the response.
            var stocks = await storedProcedureRepository.ExecuteQueryDynamicAsync<StokListesi>("p_StokListesi_StokListele", new Dictionary<string, object>(parameters) { ["@Sayfa"] = 0, ["@Gosterim"] = int.MaxValue });
            if (!stocks.IsSuccess) { throw new Exception(stocks.ErrorMessage); }
            // A null PageSize throws here, and the result is a failed Response.
            int pageSize = request.PageSize.Value;
            int totalCount = stocks.Data.Count();
            // With 25 rows and pageSize 10, TotalPages is ceil(2.5) = 3. Zero or one row gives 1.
            int totalPages = (totalCount <= 1) ? 1 : (int)Math.Ceiling((double)totalCount / pageSize);
            var response = new GetStockListResponse
            {
                Data = dtoList,
                PageNumber = pageNumber.Value,
                PageSize = pageSize,
                TotalCount = totalCount,
                TotalPages = totalPages
            };
            return Response<GetStockListResponse>.SuccessResult(response);

        }
        catch (Exception ex)
        {
            // No exception leaves the handler: each becomes a failed Response whose message is
            // ex.Message after a fixed prefix.
            return Response<GetStockListResponse>.Fail(new string[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
