/*
 * Fetches a single stock card by stock code and returns it as a StockDto with its attached
 * documents. Handle requires three permission flags, asks the stock repository for the record
 * matching the code, and treats a null result as not found. The record is copied field by field
 * into a DTO inside a success response. The "Stok" module documents for its StokID are then loaded
 * and set on that same DTO. Any exception, including the permission and not-found ones, becomes a
 * Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Features.Stock.GetStockWithStockCode;

public class GetStockWithStockCodeRequestHandler : IRequestHandler<GetStockWithStockCodeRequest, Response<GetStockWithStockCodeResponse>>
{
    /// <summary>
    /// Source of the three flags checked at the start of Handle.
    /// </summary>
    private readonly UserPermissionService _permission;
    private readonly IStockRepository _stockRepository;
    /// <summary>
    /// Serves the document lookup that runs after the stock DTO is built.
    /// </summary>
    private readonly IGeneralRepository _generalRepository;
    public GetStockWithStockCodeRequestHandler(
    IStoredProcedureRepository storedProcedureRepository,
    UserPermissionService permission,
    IStockRepository stockRepository,
    IGeneralRepository generalRepository)
    {
        _permission = permission;
        _stockRepository = stockRepository;
        _generalRepository = generalRepository;
    }

    /// <summary>
    /// The single try means every exception below, including the ones this method throws itself,
    /// ends as a Fail response rather than escaping to the MediatR pipeline.
    /// </summary>
    public async Task<Response<GetStockWithStockCodeResponse>> Handle(GetStockWithStockCodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission

            // Stok, StokStokKarti and StokStokKartiGor must all be true. The ID-based handler
            // checks only the first and last of these.
            if (_permission.UserPermissions.Stok == false)
                throw new ForbiddenException();

            if (_permission.UserPermissions.StokStokKarti == false)
                throw new ForbiddenException();

            if (_permission.UserPermissions.StokStokKartiGor == false)
                throw new ForbiddenException();

            #endregion

            #region RecordControl

            // The repository returns a single record here, so no list mapping or paging follows.
            // StockCode is passed exactly as received, with no trimming or case change in this
            // method.
            var model = await _stockRepository.GetStockWithStockCodeAsync(request.StockCode);

            // Only null means not found. The exception carries the fixed message text, which the
            // catch appends after its own prefix.
            if (model == null)
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException
                 ("Göndermiş olduğunuz filtrelere Stok Kaydı göre bulunamadı.");

            #endregion

            // The DTO is built directly inside the success response. Compared with the ID
            // handler's mapping, it copies no unit rows and none of the four purchase or sale
            // prices.
            var response = Response<GetStockWithStockCodeResponse>.SuccessResult(new GetStockWithStockCodeResponse
               {
                   Data = new StockDto
                   {
                       StockID = model.StokID,
                       Status = model.Durumu,
                       RecordDate = model.KayitTarihi,
                       StockCode = model.StokKod,
                       StockName = model.StokIsim,
                       Barcode = model.Barkod,
                       UnitOfMeasure = model.OlcuBirimi,
                       GroupCode1ID = model.GrupKodu1ID,
                       GroupCode2ID = model.GrupKodu2ID,
                       GroupCode3ID = model.GrupKodu3ID,
                       GroupCode4ID = model.GrupKodu4ID,
                       GroupCode5ID = model.GrupKodu5ID,
                       GroupCode6ID = model.GrupKodu6ID,
                       VatPurchase = model.KdvAlis,
                       VatSale = model.KdvSatis,
                       OIV = model.Oiv,
                       OTV = model.Otv,
                       OTVPrice = model.OtvFiyat,
                       WithholdingNumerator = model.TevkifatPay,
                       WithholdingDenominator = model.TevkifatPayda,
                       PurchaseDiscount1 = model.IskontoAlis1,
                       PurchaseDiscount2 = model.IskontoAlis2,
                       PurchaseDiscount3 = model.IskontoAlis3,
                       PurchaseDiscount4 = model.IskontoAlis4,
                       SalesDiscount1 = model.IskontoSatis1,
                       SalesDiscount2 = model.IskontoSatis2,
                       SalesDiscount3 = model.IskontoSatis3,
                       SalesDiscount4 = model.IskontoSatis4,
                       DueDay = model.VadeGunu,
                       MinimumStock = model.MinimumStok,
                       MaximumStock = model.MaxsimumStok,
                       LimitWarning = model.LimitUyarisi,
                       StopProcessOutsideLimit = model.LimitDisindaIslemiDurdur,
                       NegativeBalanceWarning = model.EksiBakiyeUyarisi,
                       StopProcessOnNegativeBalance = model.EksiBakiyedeIslemiDurdur,
                       LockStock = model.StokKilitle,
                       WarehouseID = model.DepoID,
                       SerialPrefix = model.SeriOnDeger,
                       UseSerialOnEntry = model.GiristeSeriKullan,
                       UseSerialOnExit = model.CikistaSeriKullan,
                       ManufacturerCode = model.UreticiKodu,
                       StockInfo = model.StokBilgi,
                       Description1 = model.Aciklama1,
                       Description2 = model.Aciklama2,
                       Description3 = model.Aciklama3,
                       Description4 = model.Aciklama4,
                       ManufacturerCompanyID = model.UreticiFirmaID,
                       BrandID = model.MarkaID,
                       ModelID = model.ModelID,
                       ColorID = model.RenkID,
                       SizeID = model.BedenID,
                       QualityID = model.KaliteID,
                       ServicePrice = model.HizmetFiyat,
                       ServiceCurrencyPrice = model.HizmetDovizFiyat,
                       ServiceCurrencyID = model.HizmetDovizID,
                       Service = model.Hizmet,
                       CreatedBy = model.KayitYapanKullanici,
                       ModifiedBy = model.DuzenlemeYapanKullanici,
                       ModifiedDate = model.DuzenlemeTarihi,
                       IsDeleted = model.Silindi,
                       DeletedBy = model.SilenKullanici,
                       DeletedDate = model.SilinenTarih,
                       MainStockID = model.AnaStokID,
                       ScaleProduct = model.TeraziUrunu,
                       DefaultWarehouse = model.VarsayilanDepo,
                       MinimumPrice = model.MinFiyat,
                       ModelDataTable = model.ModelDataTable,
                       PriceType = model.FiyatTipi,
                       DimensionGroupCode = model.BoyutGrupKodu,
                       CalorieValue = model.KaloriDegeri,
                       CookingTime = model.PisirilmeSuresi,
                       AllergenWarning = model.AlerjenUyarisi,
                       ProductionPlaceID = model.UretimYeriID,
                       DomesticProduction = model.YerliUretim,
                       SalespersonRate = model.PlasiyerOrani,
                       ExceptionDescription = model.IstisnaAciklama,
                       WithholdingCode = model.TevkifatKodu,
                       OTVCode = model.OTVKodu,
                       OIVCode = model.OIVKodu,
                       GlobalUnitOfMeasureCode = model.GlobalOlcuBirimKodu,
                       ExceptionCode = model.IstisnaKodu,
                       GTIPNumber = model.GTIPNo,
                       SpecificMass = model.OzgulKutle
                   }
               });

            // The StockID is read back from the DTO inside the response, so it equals
            // model.StokID. The documents are attached after SuccessResult, on the DTO that the
            // response holds.
            var documentList = await _generalRepository.GetByBelgelerAsync(response.Data.Data.StockID, "Stok");
            response.Data.Data.DocumentsDto = documentList.Select(x => new Models.General.Dtos.DocumentsDto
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

            return response;
        }
        catch (Exception ex)
        {
            // The fixed prefix is followed by ex.Message. A stock code with no record therefore
            // arrives as Fail carrying the not-found text above.
            return Response<GetStockWithStockCodeResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
