/*
 * Looks up stock records by StokID and returns them as a page of vw_StockListDto rows. Handle
 * checks two permission flags, asks the stock repository for the matching records, and rejects a
 * null result with a not-found exception. Each record is mapped field by field, with its
 * StokBirimler rows nested as StockUnitDto items. One document lookup per DTO then attaches the
 * records filed under the "Stok" module. The list is sliced by PageNumber and PageSize and wrapped
 * in a success response, and any exception, permission failures included, becomes a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Features.Stock.GetStock;

public class GetStockRequestHandler : IRequestHandler<GetStockRequest, Response<GetStockResponse>>
{
    /// <summary>
    /// Source of the two flags checked at the start of Handle.
    /// </summary>
    private readonly UserPermissionService _permission;
    private readonly IStockRepository _stockRepository;
    /// <summary>
    /// Serves the per-stock document lookups after mapping.
    /// </summary>
    private readonly IGeneralRepository _generalRepository;

    public GetStockRequestHandler(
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
    /// All work sits in one try, so the not-found and forbidden exceptions thrown below never leave
    /// Handle. They come back as Fail responses carrying their messages.
    /// </summary>
    public async Task<Response<GetStockResponse>> Handle(GetStockRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission

            // Both Stok and StokStokKartiGor must be true, and the first false flag ends the
            // request.
            if (_permission.UserPermissions.Stok == false)
                throw new ForbiddenException();

            if (_permission.UserPermissions.StokStokKartiGor == false)
                throw new ForbiddenException();

            #endregion

            #region RecordControl

            // The result is enumerated below, so one ID can yield several records. Only a null
            // result counts as missing; an empty sequence goes on to produce an empty page.
            var model = await _stockRepository.GetByStockIdAsync(request.ID);

            if (model == null)
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException
                 ("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            #endregion

            #region Mapping

            // Builds one vw_StockListDto per record by copying each column to its English-named
            // property. ToList runs the projection now, so the document loop below sets
            // DocumentsDto on these same objects. The null-conditional on StokBirimler leaves
            // StockUnitDtos null, not an empty list, when a record has no unit collection.
            var dtoList = model.Select(nextStock => new vw_StockListDto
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
                PurchasePrice1 = nextStock.AlisFiyat1,
                PurchasePrice2 = nextStock.AlisFiyat2,
                PurchasePrice3 = nextStock.AlisFiyat3,
                PurchasePrice4 = nextStock.AlisFiyat4,
                SalePrice1 = nextStock.SatisFiyat1,
                SalePrice2 = nextStock.SatisFiyat2,
                SalePrice3 = nextStock.SatisFiyat3,
                SalePrice4 = nextStock.SatisFiyat4,
                StockUnitDtos = nextStock.StokBirimler?.Select(b => new StockUnitDto
                {
                    StockUnitID = b.StokBirimID,
                    StockID = b.StokID,
                    UnitCode = b.BirimKodu,
                    UnitName = b.BirimKodu,
                    Numerator = b.Pay,
                    Denominator = b.Payda,
                    Barcode = b.Barkod,
                    Width = b.En,
                    Length = b.Boy,
                    Height = b.Yukseklik,
                    Weight = b.Agirlik
                }).ToList()
            }).ToList();

            // Documents are fetched one DTO at a time, with one awaited repository call per row
            // keyed by StockID and the module name "Stok". The mapped result replaces DocumentsDto
            // on the DTO already held in dtoList.
            foreach (var dto in dtoList)
            {
                var documentList = await _generalRepository.GetByBelgelerAsync(dto.StockID, "Stok");
                dto.DocumentsDto = documentList.Select(x => new Models.General.Dtos.DocumentsDto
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
            #region Paging

            // Null page settings fall back to the same defaults the request declares, 1 and 10.
            int pageNumber = request.PageNumber ?? 1;
            int pageSize = request.PageSize ?? 10;

            int totalCount = 1;
            int totalPages = 1;

            // Skips (pageNumber - 1) * pageSize rows and takes pageSize. Page 2 with size 10 skips
            // 10 and returns rows 11 to 20, or fewer if the list is shorter. A page number of 0 or
            // less gives a negative skip, which LINQ treats as zero, so the first page comes back.
            // A page past the end, or a size of 0 or less, gives an empty list.
            var pagedList = dtoList
                .Skip((pageNumber - 1) * pageSize)
                .Take(pageSize)
                .ToList();

            #endregion
             
            // PageNumber and PageSize echo the values used for the slice above.
            var response = Response<GetStockResponse>.SuccessResult(new GetStockResponse
            {
                Data = pagedList,
                TotalPages = totalPages,
                TotalCount = totalCount,
                PageNumber = pageNumber,
                PageSize = pageSize
            });

            #endregion

            return response;
 
        }
        catch (Exception ex)
        {
            // Uses the same fixed prefix plus the exception message as the other handlers. A
            // missing record and a forbidden caller both reach the client as Fail, distinguished
            // only by that text.
            return Response<GetStockResponse>.Fail(
                new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
