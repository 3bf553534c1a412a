/*
 * Answers a stock label printing request in one of two ways, after two permission checks. When
 * StocksWithChangingPrice is true, it runs the p_FiyatiDegisenStokListesi stored procedure for the
 * two dates and maps every row into StocksWithChangingPriceDto, with no paging. Otherwise it
 * builds a StockLabelsPrintingFilter from the request, asks the stock repository for one page and
 * maps each row into StockDto. Each path fills only its own list in StockLabelsPrintingResponse
 * and leaves the other list empty. Any exception, including the permission and no-records
 * exceptions the method throws itself, is caught and returned as a Fail response instead of
 * propagating.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System.Runtime.InteropServices.JavaScript;

namespace ZensaRo.Application.Features.Stock.StockLabelsPrinting
{
    /// <summary>
    /// _storedProcedureRepository serves only the price-change branch, and _stockRepository serves
    /// only the filtered branch.
    /// </summary>
    public class StockLabelsPrintingRequestHandler : IRequestHandler<StockLabelsPrintingRequest, Response<StockLabelsPrintingResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        private readonly IStockRepository _stockRepository;

        /// <summary>
        /// Only stores the three injected services. The handler keeps no other state between calls.
        /// </summary>
        public StockLabelsPrintingRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IStockRepository stockRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
            _stockRepository = stockRepository;
        }

        /// <summary>
        /// Every path through the try block ends in a Response. It is either SuccessResult with one
        /// of the two lists filled, or Fail with a single message.
        /// </summary>
        public async Task<Response<StockLabelsPrintingResponse>> Handle(StockLabelsPrintingRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both the general Stok permission and StokStokFiyatListesi must pass. The checks
                // compare with == false, so only a flag equal to false blocks the request, and the
                // second flag is read only when the first check passes.
                if (_permission.UserPermissions.Stok == false)
                {
                    throw new ForbiddenException();
                }

                if (_permission.UserPermissions.StokStokFiyatListesi == false)
                {
                    throw new ForbiddenException();
                }

                // The == true comparison on the bool? property sends a null flag down the filtered
                // path.
                if (request.StocksWithChangingPrice == true)
                {
                    // The procedure receives the dates as strings in yyyyMMdd form (four-digit
                    // year, two-digit month and two-digit day, no separators) under IslemTarihi1
                    // and IslemTarihi2. The ! operator only quiets the compiler, so a null date
                    // throws InvalidOperationException at .Value and ends in the catch.
                    var spParameters = new Dictionary<string, object>
                    {
                        { "IslemTarihi1", request.StockPriceChangeDate1!.Value.ToString("yyyyMMdd") },
                        { "IslemTarihi2", request.StockPriceChangeDate2!.Value.ToString("yyyyMMdd") }
                    };

                    // ExecuteQueryAsync maps the procedure's rows to FiyatiDegisenStokListesi and
                    // exposes them through Data on its result.
                    var result = await _storedProcedureRepository.ExecuteQueryAsync<FiyatiDegisenStokListesi>("p_FiyatiDegisenStokListesi", spParameters);

                    // A null result, a null Data and zero rows all count as no match. The
                    // exception thrown here is caught below, so the caller receives a Fail
                    // response whose message is this text after the generic prefix.
                    if (result == null || result.Data == null || !result.Data.Any())
                    {
                        throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
                    }

                    // Each procedure row becomes one DTO through a field-by-field copy. ToList
                    // materialises the list, so the response holds the rows rather than a deferred
                    // query.
                    var stocksWithChangingPriceDto = result.Data.Select(nextStock => new StocksWithChangingPriceDto
                    {
                        Quantity = nextStock.Miktar,
                        BarcodeDescription = nextStock.BarkodAciklama,
                        StockId = nextStock.StokID,
                        StockName = nextStock.StokIsim,
                        StockCode = nextStock.StokKod,
                        Status = nextStock.Durumu,
                        Barcode = nextStock.Barkod,
                        CreatedDate = nextStock.KayitTarihi,
                        UpdatedDate = nextStock.DuzenlemeTarihi,
                        Balance = nextStock.Bakiye,
                        SalePrice1 = nextStock.SatisFiyat1,
                        SalePrice2 = nextStock.SatisFiyat2,
                        SalePrice3 = nextStock.SatisFiyat3,
                        SalePrice4 = nextStock.SatisFiyat4,
                        PurchasePrice1 = nextStock.AlisFiyat1,
                        PurchasePrice2 = nextStock.AlisFiyat2,
                        PurchasePrice3 = nextStock.AlisFiyat3,
                        PurchasePrice4 = nextStock.AlisFiyat4,
                        GroupCode1Id = nextStock.GrupKodu1ID,
                        GroupCode2Id = nextStock.GrupKodu2ID,
                        GroupCode3Id = nextStock.GrupKodu3ID,
                        GroupCode4Id = nextStock.GrupKodu4ID,
                        GroupCode5Id = nextStock.GrupKodu5ID,
                        GroupCode6Id = nextStock.GrupKodu6ID,
                        VatPurchase = nextStock.KdvAlis,
                        VatSale = nextStock.KdvSatis,
                        SpecialConsumptionTax = nextStock.Oiv,
                        ExciseTax = nextStock.Otv,
                        ExciseTaxPrice = nextStock.OtvFiyat,
                        DiscountPurchase1 = nextStock.IskontoAlis1,
                        DiscountPurchase2 = nextStock.IskontoAlis2,
                        DiscountPurchase3 = nextStock.IskontoAlis3,
                        DiscountPurchase4 = nextStock.IskontoAlis4,
                        DiscountSale1 = nextStock.IskontoSatis1,
                        DiscountSale2 = nextStock.IskontoSatis2,
                        DiscountSale3 = nextStock.IskontoSatis3,
                        DiscountSale4 = nextStock.IskontoSatis4,
                        MinimumStock = nextStock.MinimumStok,
                        MaximumStock = nextStock.MaxsimumStok,
                    }).ToList();

                    // This branch does no paging. All matching rows are returned, StockDto is an
                    // empty list, and all four paging numbers are 0. TotalCount therefore stays 0
                    // even when rows are present, and the list length gives the real count.
                    var stockLabelsPrintingResponse = new StockLabelsPrintingResponse
                    {
                        StockDto = new List<StockDto>(),
                        StocksWithChangingPrice = stocksWithChangingPriceDto,
                        TotalPages = 0,
                        TotalCount = 0,
                        PageNumber = 0,
                        PageSize = 0
                    };

                    return Response<StockLabelsPrintingResponse>.SuccessResult(stockLabelsPrintingResponse);
                }

                // Every request field is copied one to one. This includes StocksWithChangingPrice,
                // which is false or null on this path, and both price-change dates.
                // GetStockLabelsPrinting decides what each field does.
                var filter = new StockLabelsPrintingFilter
                {
                    Status = request.Status,
                    Group1Ids = request.Group1Ids,
                    Group2Ids = request.Group2Ids,
                    Group3Ids = request.Group3Ids,
                    Group4Ids = request.Group4Ids,
                    Group5Ids = request.Group5Ids,
                    Group6Ids = request.Group6Ids,
                    BrandIds = request.BrandIds,
                    ModelIds = request.ModelIds,
                    StockCodeStart = request.StockCodeStart,
                    StockCodeEnd = request.StockCodeEnd,
                    StockName = request.StockName,
                    Barcode = request.Barcode,
                    StockId = request.StockId,
                    BalanceMin = request.BalanceMin,
                    BalanceMax = request.BalanceMax,
                    ExcludeZeroBalance = request.ExcludeZeroBalance,
                    ExcludeNegativeBalance = request.ExcludeNegativeBalance,
                    StocksWithChangingPrice = request.StocksWithChangingPrice,
                    StockPriceChangeDate1 = request.StockPriceChangeDate1,
                    StockPriceChangeDate2 = request.StockPriceChangeDate2,
                    SortColumn = request.SortColumn,
                    isAscDsc = request.isAscDsc,
                    PageNumber = request.PageNumber!.Value,
                    PageSize = request.PageSize!.Value,
                    GetGroupCodes = request.GetGroupCodes,
                    GetPrices = request.GetPrices
                };

                // Paging values go both inside the filter and as separate arguments, and .Value
                // throws on a null page number or size. The TotalPages, TotalCount, PageNumber and
                // PageSize returned here are copied into the response exactly as the repository
                // reports them.
                GetStockLabelsPrintingListResponse response = await _stockRepository.GetStockLabelsPrinting(filter, request.PageNumber!.Value, request.PageSize!.Value);
                // Each row the repository returned in Stoklar is copied field by field into
                // StockDto. A field added to the entity reaches the client only after it is mapped
                // here.
                var stockDto = response.Stoklar.Select(nextStock => new StockDto
                {
                    StockID = nextStock.StokID,
                    Status = nextStock.Durumu,
                    RecordDate = nextStock.KayitTarihi,
                    StockCode = nextStock.StokKod,
                    StockName = nextStock.StokIsim,
                    Barcode = nextStock.Barkod,
                    UnitOfMeasure = nextStock.OlcuBirimi,
                    GroupCode1ID = nextStock.GrupKodu1ID,
                    GroupCode2ID = nextStock.GrupKodu2ID,
                    GroupCode3ID = nextStock.GrupKodu3ID,
                    GroupCode4ID = nextStock.GrupKodu4ID,
                    GroupCode5ID = nextStock.GrupKodu5ID,
                    GroupCode6ID = nextStock.GrupKodu6ID,
                    VatPurchase = nextStock.KdvAlis,
                    VatSale = nextStock.KdvSatis,
                    OIV = nextStock.Oiv,
                    OTV = nextStock.Otv,
                    OTVPrice = nextStock.OtvFiyat,
                    WithholdingNumerator = nextStock.TevkifatPay,
                    WithholdingDenominator = nextStock.TevkifatPayda,
                    PurchaseDiscount1 = nextStock.IskontoAlis1,
                    PurchaseDiscount2 = nextStock.IskontoAlis2,
                    PurchaseDiscount3 = nextStock.IskontoAlis3,
                    PurchaseDiscount4 = nextStock.IskontoAlis4,
                    SalesDiscount1 = nextStock.IskontoSatis1,
                    SalesDiscount2 = nextStock.IskontoSatis2,
                    SalesDiscount3 = nextStock.IskontoSatis3,
                    SalesDiscount4 = nextStock.IskontoSatis4,
                    DueDay = nextStock.VadeGunu,
                    MinimumStock = nextStock.MinimumStok,
                    MaximumStock = nextStock.MaxsimumStok,
                    LimitWarning = nextStock.LimitUyarisi,
                    StopProcessOutsideLimit = nextStock.LimitDisindaIslemiDurdur,
                    NegativeBalanceWarning = nextStock.EksiBakiyeUyarisi,
                    StopProcessOnNegativeBalance = nextStock.EksiBakiyedeIslemiDurdur,
                    LockStock = nextStock.StokKilitle,
                    WarehouseID = nextStock.DepoID,
                    SerialPrefix = nextStock.SeriOnDeger,
                    UseSerialOnEntry = nextStock.GiristeSeriKullan,
                    UseSerialOnExit = nextStock.CikistaSeriKullan,
                    ManufacturerCode = nextStock.UreticiKodu,
                    StockInfo = nextStock.StokBilgi,
                    Description1 = nextStock.Aciklama1,
                    Description2 = nextStock.Aciklama2,
                    Description3 = nextStock.Aciklama3,
                    Description4 = nextStock.Aciklama4,
                    ManufacturerCompanyID = nextStock.UreticiFirmaID,
                    BrandID = nextStock.MarkaID,
                    ModelID = nextStock.ModelID,
                    ColorID = nextStock.RenkID,
                    SizeID = nextStock.BedenID,
                    QualityID = nextStock.KaliteID,
                    ServicePrice = nextStock.HizmetFiyat,
                    ServiceCurrencyPrice = nextStock.HizmetDovizFiyat,
                    ServiceCurrencyID = nextStock.HizmetDovizID,
                    Service = nextStock.Hizmet,
                    CreatedBy = nextStock.KayitYapanKullanici,
                    ModifiedBy = nextStock.DuzenlemeYapanKullanici,
                    ModifiedDate = nextStock.DuzenlemeTarihi,
                    IsDeleted = nextStock.Silindi,
                    DeletedBy = nextStock.SilenKullanici,
                    DeletedDate = nextStock.SilinenTarih,
                    MainStockID = nextStock.AnaStokID,
                    ScaleProduct = nextStock.TeraziUrunu,
                    DefaultWarehouse = nextStock.VarsayilanDepo,
                    MinimumPrice = nextStock.MinFiyat,
                    ModelDataTable = nextStock.ModelDataTable,
                    PriceType = nextStock.FiyatTipi,
                    DimensionGroupCode = nextStock.BoyutGrupKodu,
                    CalorieValue = nextStock.KaloriDegeri,
                    CookingTime = nextStock.PisirilmeSuresi,
                    AllergenWarning = nextStock.AlerjenUyarisi,
                    ProductionPlaceID = nextStock.UretimYeriID,
                    DomesticProduction = nextStock.YerliUretim,
                    SalespersonRate = nextStock.PlasiyerOrani,
                    ExceptionDescription = nextStock.IstisnaAciklama,
                    WithholdingCode = nextStock.TevkifatKodu,
                    OTVCode = nextStock.OTVKodu,
                    OIVCode = nextStock.OIVKodu,
                    GlobalUnitOfMeasureCode = nextStock.GlobalOlcuBirimKodu,
                    ExceptionCode = nextStock.IstisnaKodu,
                    GTIPNumber = nextStock.GTIPNo,
                    SpecificMass = nextStock.OzgulKutle,
                }).ToList();

                // StocksWithChangingPrice is set to an empty list rather than null, so every
                // success response carries two non-null lists.
                var stockLabelsPrintingResponseForStocks = new StockLabelsPrintingResponse
                {
                    StockDto = stockDto,
                    StocksWithChangingPrice = new List<StocksWithChangingPriceDto>(),
                    TotalPages = response.TotalPages,
                    TotalCount = response.TotalCount,
                    PageNumber = response.PageNumber,
                    PageSize = response.PageSize
                };

                return Response<StockLabelsPrintingResponse>.SuccessResult(stockLabelsPrintingResponseForStocks);
            }
            catch (Exception ex)
            {
                // ex.Message is appended to a fixed prefix and returned as the only error. The
                // ForbiddenException from the checks above also lands here, so a denied user gets
                // a Fail response rather than a thrown exception.
                return Response<StockLabelsPrintingResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
