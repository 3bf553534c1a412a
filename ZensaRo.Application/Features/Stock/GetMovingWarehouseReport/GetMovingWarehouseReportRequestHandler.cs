/*
 * Builds the moving warehouse report by running up to three stored procedures through
 * IStoredProcedureRepository and merging their rows into one response. After two permission
 * checks, it turns the document type filter into a quoted list and runs the paged movement list.
 * It then runs the totals over the same filters, and runs the inventory report only when a single
 * stock item is selected. The three result sets are mapped from their Turkish-named entity columns
 * into English-named DTOs, and every exception, including a permission refusal, is caught and
 * returned as a failed Response instead of being thrown.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetMovingWarehouseReport;

public class GetMovingWarehouseReportRequestHandler : IRequestHandler<GetMovingWarehouseReportRequest, Response<GetMovingWarehouseReportResponse>>
{
    /// <summary>
    /// Used for all three stored procedure calls, and each call returns a StoredProcedureResult
    /// whose Data holds the typed rows.
    /// </summary>
    private IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the current user's permission flags that Handle checks before any query runs.
    /// </summary>
    private readonly UserPermissionService _permission;
    /// <summary>
    /// Keeps only the stored procedure repository and the permission service for Handle.
    /// </summary>
    public GetMovingWarehouseReportRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission,IStockRepository stockRepository)
    {
        _permission = permission;
        _storedProcedureRepository = storedProcedureRepository;
    }
    
    /// <summary>
    /// Steps run in a fixed order: permissions, document type quoting, list query, totals query,
    /// optional inventory query, then mapping. The quoted document type string is built first and
    /// shared by the list and totals queries, so both filter on the same types.
    /// </summary>
    public async Task<Response<GetMovingWarehouseReportResponse>> Handle(GetMovingWarehouseReportRequest request, CancellationToken cancellationToken)
    {
        // Everything, the permission checks included, sits inside one try, so no exception leaves
        // the handler; see the catch at the end.
        try
        {
            // The general stock permission and the stock report permission are both required.
            // Lacking either one throws ForbiddenException, which the catch below turns into a
            // failed response.
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }
            // This check runs only after Stok passes, so a user missing both permissions gets the
            // same ForbiddenException from the first check.
            if (!_permission.UserPermissions.StokRapor)
            {
                throw new ForbiddenException();
            }
            // Builds the BelgeTipi argument by splitting DocumentType on commas, doubling every
            // single quote in each part and wrapping each part in single quotes, with commas only
            // between parts. For example, A,B'C becomes 'A','B''C'. Parts are not trimmed, so A, B
            // gives 'A',' B'.
            string deneme = "";
            // Split keeps empty parts, so A, splits into A and an empty string and produces
            // 'A',''.
            string[] virgullu = request.DocumentType.Split(',');
            for (int i = 0; i < virgullu.Length; i++)
            {
                // The last part gets no trailing comma, so the list never ends with a separator.
                if (i == virgullu.Length - 1)
                {
                    deneme += "'" + virgullu[i].Replace("'", "''") + "'";
                }
                else
                {
                    deneme += "'" + virgullu[i].Replace("'", "''") + "',";
                }
            }
            // Arguments for the paged list. Null text filters become empty strings, null numeric
            // bounds become 0, a null customer becomes -1 and null dates become 00010101.
            // PageNumber, PageSize, Status, Branch, LockedRecords, CreatedBy, UpdatedBy,
            // ShowDeletedRecords, WarehouseId and StockId are passed even when null.
            var psParams = new Dictionary<string, object>
            {
                {"Sayfa", request.PageNumber},
                {"Gosterim", request.PageSize},
                {"Durum", request.Status},
                {"Sube", request.Branch},
                {"Kod", request.StockCode??""},
                {"Kod2", request.StockCode2??""},
                {"Isim", request.StockName??""},
                {"Barkod", request.Barcode??""},
                {"UreticiKodu", request.ManufacturerCode??""},
                {"GrupKodu1", request.GroupCode1??""},
                {"GrupKodu2", request.GroupCode2??""},
                {"GrupKodu3", request.GroupCode3??""},
                {"GrupKodu4", request.GroupCode4??""},
                {"GrupKodu5", request.GroupCode5??""},
                {"GrupKodu6", request.GroupCode6??""},
                {"KilitliOlanlar", request.LockedRecords},
                {"BaslangicTarihi", request.StartDate ?? "00010101"},
                {"BitisTarihi", request.EndDate ?? "00010101"},
                {"KaydedenKullanici", request.CreatedBy},
                {"DuzenleyenKullanici", request.UpdatedBy},
                {"SilinenKayitlariGoster", request.ShowDeletedRecords},
                {"BelgeNo", request.DocumentNo??""},
                {"GC", request.InOutType??""},
                {"Cari", request.CustomerId??-1},
                {"DevirHareketi", request.TransferTransaction??"1,0"},
                {"BelgeTipi", deneme??""},
                {"Miktar1", request.Quantity1??0},
                {"Miktar2", request.Quantity2??0},
                {"IslemTarihi1", request.TransactionDate1 ?? "00010101"},
                {"IslemTarihi2", request.TransactionDate2 ?? "00010101"},
                {"Fiyat1", request.Price1??0},
                {"Fiyat2", request.Price2??0},
                {"Tutar1", request.Amount1??0},
                {"Tutar2", request.Amount2??0},
                {"SiralamaMetni", request.SortExpression??""},
                {"DepoID", request.WarehouseId},
                {"YuruyenBakiye", request.RunningBalance??false},
                {"StokID", request.StockId},
            };
            // Runs the paged movement list, and its rows become stockTransactionListDtos below.
            StoredProcedureResult<Models.Stock.Entity.StokHareketListesi> result = await _storedProcedureRepository.ExecuteQueryAsync<Models.Stock.Entity.StokHareketListesi>("p_StokHareketListesi", psParams);
            // Arguments for the totals query: the list filters without paging, sort text, running
            // balance and StockId. Unlike the list arguments, LockedRecords, CreatedBy and
            // UpdatedBy default to empty strings here and ShowDeletedRecords defaults to false.
            // WarehouseId is still passed as it is.
            var psParams2 = new Dictionary<string, object>
            {
                {"Durum", request.Status},
                {"Sube", request.Branch},
                {"Kod", request.StockCode??""},
                {"Kod2", request.StockCode2??""},
                {"Isim", request.StockName??""},
                {"Barkod", request.Barcode??""},
                {"UreticiKodu", request.ManufacturerCode??""},
                {"GrupKodu1", request.GroupCode1??""},
                {"GrupKodu2", request.GroupCode2??""},
                {"GrupKodu3", request.GroupCode3??""},
                {"GrupKodu4", request.GroupCode4??""},
                {"GrupKodu5", request.GroupCode5??""},
                {"GrupKodu6", request.GroupCode6??""},
                {"KilitliOlanlar", request.LockedRecords??""},
                {"BaslangicTarihi", request.StartDate ?? "00010101"},
                {"BitisTarihi", request.EndDate ?? "00010101"},
                {"KaydedenKullanici", request.CreatedBy??""},
                {"DuzenleyenKullanici", request.UpdatedBy??""},
                {"SilinenKayitlariGoster", request.ShowDeletedRecords??false},
                {"BelgeNo", request.DocumentNo??""},
                {"GC", request.InOutType??""},
                {"Cari", request.CustomerId??-1},
                {"DevirHareketi", request.TransferTransaction??"1,0"},
                {"BelgeTipi", deneme??""},
                {"Miktar1", request.Quantity1??0},
                {"Miktar2", request.Quantity2??0},
                {"IslemTarihi1", request.TransactionDate1 ?? "00010101"},
                {"IslemTarihi2", request.TransactionDate2 ?? "00010101"},
                {"Fiyat1", request.Price1??0},
                {"Fiyat2", request.Price2??0},
                {"Tutar1", request.Amount1??0},
                {"Tutar2", request.Amount2??0},
                {"DepoID", request.WarehouseId},
            };
            // Runs the totals query, and each returned row becomes one
            // StockTransactionListTotalDto with incoming and outgoing quantity and amount.
            StoredProcedureResult<Models.Stock.Entity.StokHareketListesiToplam> result2 = await _storedProcedureRepository.ExecuteQueryAsync<Models.Stock.Entity.StokHareketListesiToplam>("p_StokHareketListesiToplam", psParams2);
            // Starts empty so the response always carries a non-null inventory list, even when the
            // summary is skipped.
            List<StockInventoryReportDto> stockInventoryReportDto = new List<StockInventoryReportDto>();
            // The inventory summary runs only when both stock codes are non-empty, equal after
            // trimming, and StockId is not -1.
            if (!string.IsNullOrEmpty(request.StockCode) && !string.IsNullOrEmpty(request.StockCode2))
            {
                // The comparison is ordinal and case-sensitive, so " A1 " matches "A1" but "A1"
                // does not match "a1".
                if (request.StockCode.Trim() == request.StockCode2.Trim())
                {
                    // A null StockId passes this check because null is not equal to -1, and it is
                    // then sent to the inventory query as null.
                    if (request.StockId != -1)
                    {
                        // Inventory arguments use the raw group codes, stock name and calculation
                        // type, so nulls reach the procedure as null here instead of the empty
                        // strings sent to the list queries. Only the dates and the two inclusion
                        // flags get defaults.
                        var psParams3 = new Dictionary<string, object>
                        {
                            {"StokID", request.StockId},
                            {"Baslangic", request.StartDate ?? "00010101"},
                            {"Bitis", request.EndDate ?? "00010101"},
                            {"HesaplamaTipi", request.CalculationType},
                            {"StokIsim", request.StockName},
                            {"SifirDahil", request.ZeroIncluded ?? false},
                            {"EksiDahil", request.MinusIncluded ?? false},
                            {"GrupKodu1IDStok", request.GroupCode1},
                            {"GrupKodu2IDStok", request.GroupCode2},
                            {"GrupKodu3IDStok", request.GroupCode3},
                            {"GrupKodu4IDStok", request.GroupCode4},
                            {"GrupKodu5IDStok", request.GroupCode5},
                            {"GrupKodu6IDStok", request.GroupCode6},
                            {"DepoID", request.WarehouseId},
                        };
                        // Each row of pr_StokEnvanterRaporu becomes one StockInventoryReportDto,
                        // replacing the empty list.
                        StoredProcedureResult<Models.Stock.Entity.StokEnvanterRaporu> result3 = await _storedProcedureRepository.ExecuteQueryAsync<Models.Stock.Entity.StokEnvanterRaporu>("pr_StokEnvanterRaporu", psParams3);
                        // Values are copied unchanged from each row, and nothing is summed or
                        // recalculated in code.
                        stockInventoryReportDto = result3.Data.Select(nextStock => new StockInventoryReportDto
                        {
                            StockID = nextStock.StokID,
                            StockName = nextStock.StokIsim,
                            UnitOfMeasure = nextStock.OlcuBirimi,
                            OpeningBalanceIn = nextStock.DevirMiktariGiris,
                            OpeningBalanceOut = nextStock.DevirMiktariCikis,
                            QuantityIn = nextStock.GirenMiktar,
                            QuantityOut = nextStock.CikanMiktar,
                            RemainingQuantity = nextStock.KalanMiktar,
                            InventoryUnitPrice = nextStock.EnvanterBirimFiyat,
                            GroupCode1 = nextStock.GrupKodu1,
                            GroupCode2 = nextStock.GrupKodu2,
                            GroupCode3 = nextStock.GrupKodu3,
                            GroupCode4 = nextStock.GrupKodu4,
                            GroupCode5 = nextStock.GrupKodu5,
                            GroupCode6 = nextStock.GrupKodu6,
                            InventoryAmount = nextStock.EnvanterTutari
                        }).ToList();
                    }
                    
                }
            }
            // Assembles the three lists into one MovingWarehouseResponse. Movement rows are mapped
            // field by field from the Turkish entity columns to the English DTO properties, in the
            // order the procedure returned them. Balance is copied as a nullable decimal, so a
            // missing balance stays null rather than becoming zero. Each totals row becomes one
            // StockTransactionListTotalDto, and the inventory list is the one built above, which
            // stays empty unless the single-item conditions held.
            var response = new GetMovingWarehouseReportResponse
            {
                data = new MovingWarehouseResponse
                {
                    stockTransactionListDtos = result.Data.Select(x => new StockTransactionListDto
                    {
                        Balance = x.Bakiye != null ? (decimal?)x.Bakiye : null,
                        StockId = x.StokID,
                        StockTransactionId = x.StokHareketleriID,
                        Type = x.Tip,
                        SalesRepresentativeName = x.PlasiyerIsim,
                        StockName = x.StokIsim,
                        TransactionDate = x.IslemTarihi,
                        DocumentNo = x.BelgeNo,
                        DocumentType = x.BelgeTipi,
                        InOut = x.GC,
                        Quantity = x.Miktar,
                        Unit = x.Birim,
                        BaseQuantity = x.TemelMiktar,
                        BaseUnit = x.TemelBirim,
                        Price = x.Fiyat,
                        Amount = x.Tutar,
                        WarehouseId = x.DepoID,
                        WarehouseName = x.DepoIsim,
                        CurrencyPrice = x.DovizFiyat,
                        CurrencyAmount = x.DovizTutar,
                        Currency = x.Doviz,
                        Description = x.Aciklama,
                        Vat = x.Kdv,
                        VatIncluded = x.KdvDahil,
                        Discount1 = x.Iskonto1,
                        Discount2 = x.Iskonto2,
                        Discount3 = x.Iskonto3,
                        Discount4 = x.Iskonto4,
                        Discount5 = x.Iskonto5,
                        Discount6 = x.Iskonto6,
                        Maturity = x.Vade,
                        WithholdingNumerator = x.TevkifatPay,
                        WithholdingDenominator = x.TevkifatPayda,
                        Description1 = x.Aciklama1,
                        Description2 = x.Aciklama2,
                        Description3 = x.Aciklama3,
                        Description4 = x.Aciklama4,
                        Description5 = x.Aciklama5,
                        Description6 = x.Aciklama6,
                        VatIncludedUnitPrice = x.KdvliBirimFiyat,
                        VatIncludedAmount = x.KdvliTutar,
                        DiscountedAmount = x.IndirimliTutar,
                        DiscountAmount = x.IndirimTutari,
                        VatAmount = x.KdvTutari,
                        ParentId = x.UstID,
                        CreatedDate = x.KayitTarihi,
                        CreatedBy = x.KayitYapanKullanici,
                        UpdatedDate = x.DuzenlemeTarihi,
                        UpdatedBy = x.DuzenlemeYapanKullanici,
                        ExciseTax = x.Otv,
                        ExciseTaxUnitPrice = x.OtvliBirimFiyat,
                        ExciseTaxAmount = x.OtvliTutar,
                        ExciseTaxValue = x.OtvTutari,
                        VatExcludedDiscountedUnitPrice = x.KdvsizIndirimliBirimFiyat,
                        Status = x.Durumu,
                        StockCode = x.StokKod,
                        Barcode = x.Barkod,
                        MeasurementUnit = x.OlcuBirimi,
                        GroupCode1 = x.GrupKodu1,
                        GroupName1 = x.GrupIsim1,
                        GroupCode2 = x.GrupKodu2,
                        GroupName2 = x.GrupIsim2,
                        GroupCode3 = x.GrupKodu3,
                        GroupName3 = x.GrupIsim3,
                        GroupCode4 = x.GrupKodu4,
                        GroupName4 = x.GrupIsim4,
                        GroupCode5 = x.GrupKodu5,
                        GroupName5 = x.GrupIsim5,
                        GroupCode6 = x.GrupKodu6,
                        GroupName6 = x.GrupIsim6,
                        GroupCode1Id = x.GrupKodu1ID,
                        GroupCode2Id = x.GrupKodu2ID,
                        GroupCode3Id = x.GrupKodu3ID,
                        GroupCode4Id = x.GrupKodu4ID,
                        GroupCode5Id = x.GrupKodu5ID,
                        GroupCode6Id = x.GrupKodu6ID,
                        BrandId = x.MarkaID,
                        ModelId = x.ModelID,
                        ColorId = x.RenkID,
                        VatPurchase = x.KdvAlis,
                        VatSale = x.KdvSatis,
                        SpecialCommunicationTax = x.Oiv,
                        StockExciseTax = x.StokOtv,
                        ExciseTaxPrice = x.OtvFiyat,
                        PurchaseDiscount1 = x.IskontoAlis1,
                        PurchaseDiscount2 = x.IskontoAlis2,
                        PurchaseDiscount3 = x.IskontoAlis3,
                        PurchaseDiscount4 = x.IskontoAlis4,
                        SaleDiscount1 = x.IskontoSatis1,
                        SaleDiscount2 = x.IskontoSatis2,
                        SaleDiscount3 = x.IskontoSatis3,
                        SaleDiscount4 = x.IskontoSatis4,
                        MaturityDay = x.VadeGunu,
                        MinimumStock = x.MinimumStok,
                        MaximumStock = x.MaxsimumStok,
                        LimitWarning = x.LimitUyarisi,
                        StopProcessOutsideLimit = x.LimitDisindaIslemiDurdur,
                        NegativeBalanceWarning = x.EksiBakiyeUyarisi,
                        StopProcessOnNegativeBalance = x.EksiBakiyedeIslemiDurdur,
                        LockStock = x.StokKilitle,
                        SerialDefaultValue = x.SeriOnDeger,
                        UseSerialOnEntry = x.GiristeSeriKullan,
                        UseSerialOnExit = x.CikistaSeriKullan,
                        ManufacturerCode = x.UreticiKodu,
                        StockInfo = x.StokBilgi,
                        Service = x.Hizmet,
                        StockSeries = x.StokSerisi,
                        WarehouseTransferCode = x.DepoTransferKodu,
                        InvoiceGroupCode = x.FaturaGrupKodu,
                        CustomerName = x.CariIsim,
                        CustomerCode = x.CariKod,
                        GibDocumentNo = x.GibBelgeNo,
                        CustomerDistrict = x.CariIlce,
                        CustomerCity = x.CariIl
                    }).ToList(),
                    stockTransactionListTotalDtos = result2.Data.Select(t => new StockTransactionListTotalDto
                    {
                        IncomingAmount = t.GirenTutar,
                        OutgoingAmount = t.CikanTutar,
                        IncomingQuantity = t.GirenMiktar,
                        OutgoingQuantity = t.CikanMiktar
                    }).ToList(),
                    stockInventoryReportDtos = stockInventoryReportDto
                }
            };
            // Wraps the assembled report in a successful Response.
            return Response<GetMovingWarehouseReportResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // Any failure, including ForbiddenException from the permission checks and errors from
            // the procedures, becomes a failed Response. Its single message is the fixed Turkish
            // prefix followed by the exception message.
            return Response<GetMovingWarehouseReportResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
        }
    }
}
