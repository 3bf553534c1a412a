/*
 * Answers a MediatR query for one stock card, reached from a given stock ID through the
 * repository's previous-stock lookup, and returns it with the documents attached to that card.
 * Handle first checks two flags on the injected UserPermissionService. It then loads the entity
 * through IStockRepository and copies it field by field into a StockDto. Last, it asks
 * IGeneralRepository for the card's documents under the module key "Stok". The document lookup
 * reads the StockID of the card just loaded, so it has to run after the mapping. Every failure,
 * permission and not-found errors included, is turned into a Fail response instead of propagating.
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

namespace ZensaRo.Application.Features.Stock.GetByPreviousStock
{
    public class GetByPreviousStockRequestHandler : IRequestHandler<GetByPreviousStockRequest, Models.Response<GetByPreviousStockResponse>>
    {
        /// <summary>
        /// The dependencies are assigned once in the constructor and only read in Handle, so the
        /// handler keeps no per-request state in its fields.
        /// </summary>
        private IStockRepository _stockRepository;
        private IGeneralRepository _generalRepository;
        /// <summary>
        /// Exposes UserPermissions, whose flags decide whether Handle may read any data at all.
        /// </summary>
        private UserPermissionService _permission;
        /// <summary>
        /// Arguments come from dependency injection; the permission service and the two
        /// repositories are stored for Handle to use.
        /// </summary>
        public GetByPreviousStockRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository, IGeneralRepository generalRepository)
        {
            _permission = permission;
            _stockRepository = stockRepository;
            _generalRepository = generalRepository;
        }

        /// <summary>
        /// Always returns a Response object, either a success or a Fail, because the whole body
        /// runs inside a single try block.
        /// </summary>
        public async Task<Models.Response<GetByPreviousStockResponse>> Handle(GetByPreviousStockRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both flags must be true: the general stock module flag, then the flag for
                // viewing stock cards. Either one being false stops the request before any
                // repository call, so no stock data is read for that user.
                if (!_permission.UserPermissions.Stok) throw new ForbiddenException();
                if (!_permission.UserPermissions.StokStokKartiGor) throw new ForbiddenException();

                // The repository decides which record counts as previous for request.ID; a null
                // result means it found none.
                var data = await _stockRepository.GetByPreviousStockIdAsync(request.ID);
                // This not-found exception is thrown only to be caught below, so the caller
                // receives its message inside a Fail response.
                if (data == null) throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Stok Kaydı göre bulunamadı.");

                // Each entity column is copied to the DTO property with the same meaning, and
                // DocumentsDto is left for the step below. A column added to StockDto needs its
                // assignment here and also in the next-stock handler, which repeats this mapping
                // line for line.
                var response = Models.Response<GetByPreviousStockResponse>.SuccessResult(new GetByPreviousStockResponse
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

                // Uses the StockID of the loaded card, not request.ID, so the documents belong to
                // the card being returned. If the repository returns card 7 for request.ID 10, the
                // documents of card 7 are fetched.
                var documents = await _generalRepository.GetByBelgelerAsync(response.Data.Data.StockID, "Stok");

                // Replaces the DTO's document list with a new list built from the results. No
                // documents gives an empty list; a null result would throw inside Select and end
                // in the catch below.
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
                // Catches every exception, including ForbiddenException and the not-found
                // exception above. Each one is reported as a Fail response carrying a fixed
                // Turkish prefix followed by e.Message.
                return Models.Response<GetByPreviousStockResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message]);
            }
        }


    }
}
