/*
 * Returns the service card list. Both the StokHizmetKarti and StokHizmetKartiGor permissions must
 * be set. The handler then runs p_HizmetKartiListesi with no parameters, copies every returned row
 * field by field into a ServiceCardDto, and pages the finished list in memory. Nothing is filtered
 * here, so every call loads and maps the full set of cards before the requested page is cut out,
 * and the page size only limits what is returned, not what is read. Any exception, including a
 * permission refusal, becomes a failed Response carrying the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetServiceCardList;

public class GetServiceCardListRequestHandler : IRequestHandler<GetServiceCardListRequest, Response<GetServiceCardListResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService Permission;
        

    public GetServiceCardListRequestHandler(IStoredProcedureRepository storedProcedureRepository
        ,UserPermissionService permission
        , IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        Permission = permission;
    }

    public async Task<Response<GetServiceCardListResponse>> Handle(GetServiceCardListRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags are required, and missing either one throws the same exception. The
            // caller therefore cannot tell which permission was missing.
            if (!Permission.UserPermissions.StokHizmetKarti) throw new ForbiddenException();
            if (!Permission.UserPermissions.StokHizmetKartiGor) throw new ForbiddenException();

            // Stored procedure'ü çalıştır
            var dd = await _storedProcedureRepository.ExecuteQueryAsync<HizmetKarti>(
                "p_HizmetKartiListesi",null);

            // Only a null result fails here. An empty Data list gives an empty page with
            // TotalCount 0 and TotalPages 1.
            if (dd is null) throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // A plain rename of every column into the DTO, with nothing computed. The GroupCode1ID
            // to GroupCode6ID properties take the GrupKoduNID values, and GroupCode1 to GroupCode5
            // take the separate GrupKodN values.
            var EntityList = dd.Data.Select(nextStock => new ServiceCardDto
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
                GroupCode1 = nextStock.GrupKod1,
                GroupCode2 = nextStock.GrupKod2,
                GroupCode3 = nextStock.GrupKod3,
                GroupCode4 = nextStock.GrupKod4,
                GroupCode5 = nextStock.GrupKod5,
                ServiceCurrencyUnit = nextStock.HizmetDovizBirim
            }).ToList();

            // Null paging values fall back to the same defaults the request declares, page 1 and
            // size 10.
            var pageNumber = request.PageNumber ?? 1;
            var pageSize = request.PageSize ?? 10;
            var totalCount = EntityList.Count;
            // Zero or one card gives one page, and larger counts round up. For example, 7 cards
            // with page size 5 gives ceil(1.4) = 2 pages.
            var totalPages = totalCount <= 1 ? 1 : (int)Math.Ceiling(totalCount / (double)pageSize);
            // With 7 cards and size 5, page 2 skips 5 and returns the last 2. A page past the end
            // returns an empty list.
            var paginatedData = EntityList.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            // The response echoes the effective page number and size, together with the count of
            // all mapped cards, not just those on the page.
            return Response<GetServiceCardListResponse>.SuccessResult(new GetServiceCardListResponse
            {
                Data = paginatedData,
                TotalPages = totalPages,
                TotalCount = totalCount,
                PageNumber = pageNumber,
                PageSize = pageSize
            });
        }
        catch (Exception ex)
        {
            // The fixed prefix is followed by the exception message, so the permission and
            // no-records exceptions reach the caller only as text.
            return Response<GetServiceCardListResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
