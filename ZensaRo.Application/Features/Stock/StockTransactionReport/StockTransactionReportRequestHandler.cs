/*
 * Serves the stock movement report. It checks three permission flags, copies the request's filters
 * into a StockTransactionListFilter and asks the stock repository for one page of matching rows.
 * Each row is then mapped from the view's Turkish-named properties onto an English-named
 * vw_StockTransactionList. The page totals in the response come from the repository's result, not
 * from the request. Unlike the save handler, it does not require the Depo flag, and every
 * exception ends as a failed Response.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.StockTransactionReport
{
    public class StockTransactionReportRequestHandler : IRequestHandler<StockTransactionReportRequest, Response<StockTransactionReportResponse>>
    {
        /// <summary>
        /// Supplies the Stok, StokStokHareketi and StokStokHareketiGor flags that are checked
        /// before any query runs.
        /// </summary>
        private readonly UserPermissionService _permission;
        /// <summary>
        /// Runs the paged, filtered query that produces the report rows and the page totals.
        /// </summary>
        private readonly IStockRepository _stockRepository;
        public StockTransactionReportRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IStockRepository stockRepository
            )
        {
            _permission = permission;
            _stockRepository = stockRepository;
        }

        /// <summary>
        /// Returns one page of mapped movement rows with totals, or a failed Response; nothing is
        /// thrown out of this method.
        /// </summary>
        public async Task<Response<StockTransactionReportResponse>> Handle(StockTransactionReportRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // All three flags must be true. Each failure throws ForbiddenException, which the
                // catch below turns into the generic failure message rather than a distinct
                // forbidden result.
                if (!_permission.UserPermissions.Stok)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.StokStokHareketi)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.StokStokHareketiGor)
                {
                    throw new ForbiddenException();
                }

                // Copies each filter field one to one, adding no checks or defaults, so null, 0
                // and empty strings reach the repository exactly as the request holds them.
                var filterList = new StockTransactionListFilter
                {
                    StatusIds = request.StatusList,
                    StockCodeStart = request.StockCodeStart,
                    StockCodeEnd = request.StockCodeEnd,
                    StockName = request.StockName,
                    StockId = request.StockId,
                    Barcode = request.Barcode,
                    DocumentNumber = request.DocumentNumber,
                    CustomerId = request.CustomerId,
                    GroupCode1Ids = request.GroupCode1List,
                    GroupCode2Ids = request.GroupCode2List,
                    GroupCode3Ids = request.GroupCode3List,
                    GroupCode4Ids = request.GroupCode4List,
                    GroupCode5Ids = request.GroupCode5List,
                    GroupCode6Ids = request.GroupCode6List,
                    WarehouseIdIds = request.WarehouseIdList,
                    TransactionDateStart = request.TransactionDateStart,
                    TransactionDateEnd = request.TransactionDateEnd,
                    SortColumn = request.SortColumn,
                    isAscDsc = request.isAscDsc,
                };


                // An explicit null PageNumber or PageSize throws here and ends in the failure
                // response. The repository returns the rows together with its own TotalPages,
                // TotalCount, PageNumber and PageSize.
                var transactionList = await _stockRepository.GetStockTransactionListOptinalFilterAsync(filterList,request.PageNumber.Value,request.PageSize.Value);


                

                // The inner SuccessResult is built only so its Data can go to the outer one, and
                // both carry the same object. Each row is copied field by field with renaming and
                // no arithmetic: GC becomes InOut, Kdv becomes VAT, Otv becomes SCT and Oiv
                // becomes SCTSpecial. A column not assigned in this initializer does not appear in
                // the report, and a null row list makes Select throw.
                return Response<StockTransactionReportResponse>.SuccessResult(
                    Response<StockTransactionReportResponse>.SuccessResult(
                    new StockTransactionReportResponse
                    {
                        vw_StokHareketListesi = transactionList.vw_StokHareketListesi.Select(x => new vw_StockTransactionList
                        {
                            StockID = x.StokID,
                            StockMovementID = x.StokHareketleriID,
                            Type = x.Tip,
                            StockName = x.StokIsim,
                            TransactionDate = x.IslemTarihi,
                            DocumentNumber = x.BelgeNo,
                            DocumentType = x.BelgeTipi,
                            InOut = x.GC,
                            Quantity = x.Miktar,
                            Unit = x.Birim,
                            BaseQuantity = x.TemelMiktar,
                            BaseUnit = x.TemelBirim,
                            Price = x.Fiyat,
                            Amount = x.Tutar,
                            WarehouseID = x.DepoID,
                            WarehouseName = x.DepoIsim,
                            CurrencyPrice = x.DovizFiyat,
                            CurrencyAmount = x.DovizTutar,
                            Currency = x.Doviz,
                            Description = x.Aciklama,
                            VAT = x.Kdv,
                            VATIncluded = x.KdvDahil,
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
                            PriceWithVAT = x.KdvliBirimFiyat,
                            AmountWithVAT = x.KdvliTutar,
                            DiscountedAmount = x.IndirimliTutar,
                            DiscountAmount = x.IndirimTutari,
                            VATAmount = x.KdvTutari,
                            ParentID = x.UstID,
                            RecordDate = x.KayitTarihi,
                            CreatedBy = x.KayitYapanKullanici,
                            ModifiedDate = x.DuzenlemeTarihi,
                            ModifiedBy = x.DuzenlemeYapanKullanici,
                            SCT = x.Otv,
                            PriceWithSCT = x.OtvliBirimFiyat,
                            AmountWithSCT = x.OtvliTutar,
                            SCTAmount = x.OtvTutari,
                            DiscountedPriceWithoutVAT = x.KdvsizIndirimliBirimFiyat,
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
                            GroupCode1ID = x.GrupKodu1ID,
                            GroupCode2ID = x.GrupKodu2ID,
                            GroupCode3ID = x.GrupKodu3ID,
                            GroupCode4ID = x.GrupKodu4ID,
                            GroupCode5ID = x.GrupKodu5ID,
                            GroupCode6ID = x.GrupKodu6ID,
                            BrandID = x.MarkaID,
                            ModelID = x.ModelID,
                            ColorID = x.RenkID,
                            VATPurchase = x.KdvAlis,
                            VATSale = x.KdvSatis,
                            SCTSpecial = x.Oiv,
                            StockSCT = x.StokOtv,
                            SCTPrice = x.OtvFiyat,
                            PurchaseDiscount1 = x.IskontoAlis1,
                            PurchaseDiscount2 = x.IskontoAlis2,
                            PurchaseDiscount3 = x.IskontoAlis3,
                            PurchaseDiscount4 = x.IskontoAlis4,
                            SalesDiscount1 = x.IskontoSatis1,
                            SalesDiscount2 = x.IskontoSatis2,
                            SalesDiscount3 = x.IskontoSatis3,
                            SalesDiscount4 = x.IskontoSatis4,
                            MaturityDay = x.VadeGunu,
                            MinimumStock = x.MinimumStok,
                            MaximumStock = x.MaxsimumStok,
                            LimitWarning = x.LimitUyarisi,
                            StopOperationOutsideLimit = x.LimitDisindaIslemiDurdur,
                            NegativeBalanceWarning = x.EksiBakiyeUyarisi,
                            StopOperationInNegativeBalance = x.EksiBakiyedeIslemiDurdur,
                            LockStock = x.StokKilitle,
                            SerialDefault = x.SeriOnDeger,
                            UseSerialOnEntry = x.GiristeSeriKullan,
                            UseSerialOnExit = x.CikistaSeriKullan,
                            ManufacturerCode = x.UreticiKodu,
                            StockInfo = x.StokBilgi,
                            Service = x.Hizmet,
                            StockSeries = x.StokSerisi,
                            WarehouseTransferCode = x.DepoTransferKodu,
                            InvoiceGroupCode = x.FaturaGrupKodu,
                            SalespersonName = x.PlasiyerIsim,
                            CustomerCode = x.CariKod,
                            CustomerName = x.CariIsim,
                            CustomerCity = x.CariIl,
                            CustomerDistrict = x.CariIlce,
                            GibDocumentNumber = x.GibBelgeNo,
                        }).ToList(),
                        TotalPages = transactionList.TotalPages,
                        TotalCount = transactionList.TotalCount,
                        PageNumber = transactionList.PageNumber,
                        PageSize = transactionList.PageSize

                    }).Data);

            }
            catch (Exception ex)
            {
                // Any exception, from permissions or the repository, is reported as a failed
                // Response with the fixed prefix followed by ex.Message.
                return Response<StockTransactionReportResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
}
