/*
 * Answers a MediatR query for the stock card that the repository's next-stock lookup returns for a
 * given ID, together with that card's attached documents. Handle requires two permission flags
 * from UserPermissionService, then loads the entity through IStockRepository. It maps the entity
 * into a StockDto and finally fetches documents from IGeneralRepository under the module key
 * "Stok". The documents are looked up by the StockID of the mapped card, which ties their order to
 * the mapping step. All exceptions, permission and not-found ones included, come back as a Fail
 * response rather than being thrown.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System.Data;
using ZensaRo.Application.Models;
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetByNextStock
{
    public class GetByNextStockRequestHandler : IRequestHandler<GetByNextStockRequest, Models.Response<GetByNextStockResponse>>
    {
        /// <summary>
        /// Set only by the constructor and read in Handle; no other state is shared between
        /// requests.
        /// </summary>
        private IStockRepository _stockRepository;
        private IGeneralRepository _generalRepository;

        /// <summary>
        /// Its UserPermissions flags gate the whole query before any data access.
        /// </summary>
        private UserPermissionService _permission;
        /// <summary>
        /// Dependencies come from dependency injection; the permission service and both
        /// repositories are stored in fields.
        /// </summary>
        public GetByNextStockRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository, IGeneralRepository generalRepository)
        {
            _permission = permission;
            _stockRepository = stockRepository;
            _generalRepository = generalRepository;
        }

        /// <summary>
        /// Every path ends in a Response object, success or Fail, because the single try block
        /// around the body catches all exceptions.
        /// </summary>
        public async Task<Models.Response<GetByNextStockResponse>> Handle(GetByNextStockRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The stock module flag and the stock-card view flag must both be set. A false
                // value on either stops the request before the repository is called.
                if (!_permission.UserPermissions.Stok) throw new ForbiddenException();
                if (!_permission.UserPermissions.StokStokKartiGor) throw new ForbiddenException();

                // Which record counts as next for request.ID is decided inside the repository;
                // null means there is none.
                var data = await _stockRepository.GetByNextStockIdAsync(request.ID);
                // Thrown here and caught below, so this message reaches the caller as the text of
                // a Fail response.
                if (data == null) throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Stok Kaydı göre bulunamadı.");

                // The entity's columns are copied one by one into StockDto, and DocumentsDto is
                // filled afterwards. This block mirrors the previous-stock handler, so a new field
                // needs adding in both places.
                var response = Models.Response<GetByNextStockResponse>.SuccessResult(new GetByNextStockResponse
                {
                    Data = new StockDto
                    {
                        StockID = data.StokID,
                        Status = data.Durumu,
                        RecordDate = data.KayitTarihi,
                        StockCode = data.StokKod,
                        StockName = data.StokIsim,
                        Barcode = data.Barkod,
                        UnitOfMeasure = data.OlcuBirimi,
                        GroupCode1ID = data.GrupKodu1ID,
                        GroupCode2ID = data.GrupKodu2ID,
                        GroupCode3ID = data.GrupKodu3ID,
                        GroupCode4ID = data.GrupKodu4ID,
                        GroupCode5ID = data.GrupKodu5ID,
                        GroupCode6ID = data.GrupKodu6ID,
                        VatPurchase = data.KdvAlis,
                        VatSale = data.KdvSatis,
                        OIV = data.Oiv,
                        OTV = data.Otv,
                        OTVPrice = data.OtvFiyat,
                        WithholdingNumerator = data.TevkifatPay,
                        WithholdingDenominator = data.TevkifatPayda,
                        PurchaseDiscount1 = data.IskontoAlis1,
                        PurchaseDiscount2 = data.IskontoAlis2,
                        PurchaseDiscount3 = data.IskontoAlis3,
                        PurchaseDiscount4 = data.IskontoAlis4,
                        SalesDiscount1 = data.IskontoSatis1,
                        SalesDiscount2 = data.IskontoSatis2,
                        SalesDiscount3 = data.IskontoSatis3,
                        SalesDiscount4 = data.IskontoSatis4,
                        DueDay = data.VadeGunu,
                        MinimumStock = data.MinimumStok,
                        MaximumStock = data.MaxsimumStok,
                        LimitWarning = data.LimitUyarisi,
                        StopProcessOutsideLimit = data.LimitDisindaIslemiDurdur,
                        NegativeBalanceWarning = data.EksiBakiyeUyarisi,
                        StopProcessOnNegativeBalance = data.EksiBakiyedeIslemiDurdur,
                        LockStock = data.StokKilitle,
                        WarehouseID = data.DepoID,
                        SerialPrefix = data.SeriOnDeger,
                        UseSerialOnEntry = data.GiristeSeriKullan,
                        UseSerialOnExit = data.CikistaSeriKullan,
                        ManufacturerCode = data.UreticiKodu,
                        StockInfo = data.StokBilgi,
                        Description1 = data.Aciklama1,
                        Description2 = data.Aciklama2,
                        Description3 = data.Aciklama3,
                        Description4 = data.Aciklama4,
                        ManufacturerCompanyID = data.UreticiFirmaID,
                        BrandID = data.MarkaID,
                        ModelID = data.ModelID,
                        ColorID = data.RenkID,
                        SizeID = data.BedenID,
                        QualityID = data.KaliteID,
                        ServicePrice = data.HizmetFiyat,
                        ServiceCurrencyPrice = data.HizmetDovizFiyat,
                        ServiceCurrencyID = data.HizmetDovizID,
                        Service = data.Hizmet,
                        CreatedBy = data.KayitYapanKullanici,
                        ModifiedBy = data.DuzenlemeYapanKullanici,
                        ModifiedDate = data.DuzenlemeTarihi,
                        IsDeleted = data.Silindi,
                        DeletedBy = data.SilenKullanici,
                        DeletedDate = data.SilinenTarih,
                        MainStockID = data.AnaStokID,
                        ScaleProduct = data.TeraziUrunu,
                        DefaultWarehouse = data.VarsayilanDepo,
                        MinimumPrice = data.MinFiyat,
                        ModelDataTable = data.ModelDataTable,
                        PriceType = data.FiyatTipi,
                        DimensionGroupCode = data.BoyutGrupKodu,
                        CalorieValue = data.KaloriDegeri,
                        CookingTime = data.PisirilmeSuresi,
                        AllergenWarning = data.AlerjenUyarisi,
                        ProductionPlaceID = data.UretimYeriID,
                        DomesticProduction = data.YerliUretim,
                        SalespersonRate = data.PlasiyerOrani,
                        ExceptionDescription = data.IstisnaAciklama,
                        WithholdingCode = data.TevkifatKodu,
                        OTVCode = data.OTVKodu,
                        OIVCode = data.OIVKodu,
                        GlobalUnitOfMeasureCode = data.GlobalOlcuBirimKodu,
                        ExceptionCode = data.IstisnaKodu,
                        GTIPNumber = data.GTIPNo,
                        SpecificMass = data.OzgulKutle,
                    }
                });

                // The key is the StockID of the returned card rather than request.ID, so the
                // attached documents match the card in the response. If request.ID 10 leads to
                // card 11, the documents of card 11 are loaded.
                var documents = await _generalRepository.GetByBelgelerAsync(response.Data.Data.StockID, "Stok");

                // Builds a new document list from the query result; with no documents the list is
                // empty, and a null result would throw in Select and be caught below.
                response.Data.Data.DocumentsDto = documents.Select(x => new DocumentsDto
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
                    Module = x.Modul,
                }).ToList();

                return response;
            }
            catch (Exception e)
            {
                // ForbiddenException and the not-found exception also end here. The caller gets a
                // Fail response whose message is a fixed Turkish prefix followed by e.Message.
                return Models.Response<GetByNextStockResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message]);
            }
        }


    }
}
