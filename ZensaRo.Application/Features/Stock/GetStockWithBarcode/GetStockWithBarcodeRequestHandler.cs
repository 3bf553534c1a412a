/*
 * Answers a barcode stock lookup. It first checks the current user's stock permission, then asks
 * the stock repository for one stock record with that barcode, and copies the record field by
 * field into a StockDto inside a success response. The permission check runs before the repository
 * call, so a user without stock rights never triggers a query. Every failure is thrown inside one
 * try block: the forbidden check, a missing record, or an error from the repository. The catch
 * converts each one into a failure response, so callers always receive a Response object and never
 * an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

namespace ZensaRo.Application.Features.Stock.GetStockWithBarcode;

public class GetStockWithBarcodeRequestHandler : IRequestHandler<GetStockWithBarcodeRequest, Models.Response<GetStockWithBarcodeResponse>>
{
    /// <summary>
    /// Supplies the current user's permission flags; only the Stok flag is read by this handler.
    /// </summary>
    private readonly UserPermissionService _permission;
    /// <summary>
    /// Performs the barcode lookup and returns a single stock entity, or null when none matches.
    /// </summary>
    private readonly IStockRepository _stockRepository;
    public GetStockWithBarcodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _permission = permission;
        _stockRepository = stockRepository;
    }

    /// <summary>
    /// Runs the permission check, the lookup and the mapping in that order, all inside one try
    /// block.
    /// </summary>
    public async Task<Models.Response<GetStockWithBarcodeResponse>> Handle(GetStockWithBarcodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (_permission.UserPermissions.Stok == false)
            {
                // Thrown only to reach the catch below, which turns it into a failure response
                // carrying this exception's message.
                throw new ForbiddenException();
            }

            // The barcode is passed exactly as received, with no trimming or checking here, and
            // the validator for this request defines no rules.
            var stock = await _stockRepository.GetByStockWithBarcodeAsync(request.Barcode);

            // A null result means no stock has this barcode. The exception falls into the same
            // catch as every other error, so the caller sees the not-found text after the generic
            // failure prefix.
            if (stock == null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Stok Kaydı göre bulunamadı.");
            }

            // Each StockDto property takes the entity column of matching meaning, for example
            // StokKod to StockCode and KdvSatis to VatSale. Values are assigned as they are with
            // no defaulting, so an empty column on the entity stays empty in the DTO. A column
            // added to the entity appears in the response only once it is mapped here by hand.
            return Models.Response<GetStockWithBarcodeResponse>.SuccessResult(new()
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
            // The single error entry holds the fixed Turkish prefix followed by ex.Message. For a
            // missing barcode, that message is the not-found text thrown above, so forbidden,
            // not-found and database errors can be told apart only by the text after the prefix.
            return Models.Response<GetStockWithBarcodeResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
