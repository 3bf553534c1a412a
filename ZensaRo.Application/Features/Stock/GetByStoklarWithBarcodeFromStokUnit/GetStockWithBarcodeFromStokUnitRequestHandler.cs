/*
 * Finds the stock item that owns a unit barcode. After the stock permission check, the stock
 * repository resolves the barcode through its stock unit records and returns the owning stock.
 * That stock is copied field by field into a StockDto inside a success response. The permission
 * check comes first, so a user without stock rights never reaches the query. Every exception
 * thrown in Handle is caught in the same method and returned as a failure response, including the
 * forbidden and not-found ones raised here, so the caller never receives an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;


namespace ZensaRo.Application.Features.Stock.GetByStoklarWithBarcodeFromStokUnit;

public class GetStockWithBarcodeFromStokUnitRequestHandler : IRequestHandler<GetStockWithBarcodeFromStokUnitRequest, Models.Response<GetStockWithBarcodeFromStokUnitResponse>>
{
    /// <summary>
    /// Gives the current user's permission flags; this handler reads only Stok.
    /// </summary>
    private readonly UserPermissionService _permission;
    /// <summary>
    /// Resolves a unit barcode to its owning stock entity, or to null when no unit barcode matches.
    /// </summary>
    private readonly IStockRepository _stockRepository;
    public GetStockWithBarcodeFromStokUnitRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _permission = permission;
        _stockRepository = stockRepository;
    }

    /// <summary>
    /// Checks permission, resolves the barcode and maps the result, all within one try block so
    /// that any failure becomes a Fail response instead of propagating.
    /// </summary>
    public async Task<Models.Response<GetStockWithBarcodeFromStokUnitResponse>> Handle(GetStockWithBarcodeFromStokUnitRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (_permission.UserPermissions.Stok == false)
            {
                // Caught a few lines below and turned into a failure response that carries this
                // exception's message after the generic prefix.
                throw new ForbiddenException();
            }

            // The barcode reaches the repository unchanged. The validator for this request adds no
            // rules, so whatever value the caller sends is used for the lookup.
            var stock = await _stockRepository.GetByStockWithBarcodeFromStokUnitAsync(request.Barcode);

            // A null here means no unit barcode matched, and the not-found exception lands in the
            // same catch as every other error.
            if (stock == null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Stok Kaydı göre bulunamadı.");
            }

            // The DTO describes the stock item, not the unit. Barcode is taken from stock.Barkod,
            // so it can differ from the unit barcode that was looked up. Every other property
            // copies one entity column, such as StokIsim to StockName, with no defaulting, and a
            // new column must be mapped here by hand to reach the response.
            return Models.Response<GetStockWithBarcodeFromStokUnitResponse>.SuccessResult(new()
            {
                Data = new StockDto
                {
                    StockID = stock.StokID,
                    Status = stock.Durumu,
                    RecordDate = stock.KayitTarihi,
                    StockCode = stock.StokKod,
                    StockName = stock.StokIsim,
                    Barcode = stock.Barkod,
                    UnitOfMeasure = stock.OlcuBirimi,
                    GroupCode1ID = stock.GrupKodu1ID,
                    GroupCode2ID = stock.GrupKodu2ID,
                    GroupCode3ID = stock.GrupKodu3ID,
                    GroupCode4ID = stock.GrupKodu4ID,
                    GroupCode5ID = stock.GrupKodu5ID,
                    GroupCode6ID = stock.GrupKodu6ID,
                    VatPurchase = stock.KdvAlis,
                    VatSale = stock.KdvSatis,
                    OIV = stock.Oiv,
                    OTV = stock.Otv,
                    OTVPrice = stock.OtvFiyat,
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
                    DueDay = stock.VadeGunu,
                    MinimumStock = stock.MinimumStok,
                    MaximumStock = stock.MaxsimumStok,
                    LimitWarning = stock.LimitUyarisi,
                    StopProcessOutsideLimit = stock.LimitDisindaIslemiDurdur,
                    NegativeBalanceWarning = stock.EksiBakiyeUyarisi,
                    StopProcessOnNegativeBalance = stock.EksiBakiyedeIslemiDurdur,
                    LockStock = stock.StokKilitle,
                    WarehouseID = stock.DepoID,
                    SerialPrefix = stock.SeriOnDeger,
                    UseSerialOnEntry = stock.GiristeSeriKullan,
                    UseSerialOnExit = stock.CikistaSeriKullan,
                    ManufacturerCode = stock.UreticiKodu,
                    StockInfo = stock.StokBilgi,
                    Description1 = stock.Aciklama1,
                    Description2 = stock.Aciklama2,
                    Description3 = stock.Aciklama3,
                    Description4 = stock.Aciklama4,
                    ManufacturerCompanyID = stock.UreticiFirmaID,
                    BrandID = stock.MarkaID,
                    ModelID = stock.ModelID,
                    ColorID = stock.RenkID,
                    SizeID = stock.BedenID,
                    QualityID = stock.KaliteID,
                    ServicePrice = stock.HizmetFiyat,
                    ServiceCurrencyPrice = stock.HizmetDovizFiyat,
                    ServiceCurrencyID = stock.HizmetDovizID,
                    Service = stock.Hizmet,
                    CreatedBy = stock.KayitYapanKullanici,
                    ModifiedBy = stock.DuzenlemeYapanKullanici,
                    ModifiedDate = stock.DuzenlemeTarihi,
                    IsDeleted = stock.Silindi,
                    DeletedBy = stock.SilenKullanici,
                    DeletedDate = stock.SilinenTarih,
                    MainStockID = stock.AnaStokID,
                    ScaleProduct = stock.TeraziUrunu,
                    DefaultWarehouse = stock.VarsayilanDepo,
                    MinimumPrice = stock.MinFiyat,
                    ModelDataTable = stock.ModelDataTable,
                    PriceType = stock.FiyatTipi,
                    DimensionGroupCode = stock.BoyutGrupKodu,
                    CalorieValue = stock.KaloriDegeri,
                    CookingTime = stock.PisirilmeSuresi,
                    AllergenWarning = stock.AlerjenUyarisi,
                    ProductionPlaceID = stock.UretimYeriID,
                    DomesticProduction = stock.YerliUretim,
                    SalespersonRate = stock.PlasiyerOrani,
                    ExceptionDescription = stock.IstisnaAciklama,
                    WithholdingCode = stock.TevkifatKodu,
                    OTVCode = stock.OTVKodu,
                    OIVCode = stock.OIVKodu,
                    GlobalUnitOfMeasureCode = stock.GlobalOlcuBirimKodu,
                    ExceptionCode = stock.IstisnaKodu,
                    GTIPNumber = stock.GTIPNo,
                    SpecificMass = stock.OzgulKutle
                }
            });
        }
        catch (System.Exception ex)
        {
            // The sole message is the fixed Turkish prefix plus ex.Message, so forbidden,
            // not-found and repository errors are told apart only by the text that follows the
            // prefix.
            return Models.Response<GetStockWithBarcodeFromStokUnitResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
