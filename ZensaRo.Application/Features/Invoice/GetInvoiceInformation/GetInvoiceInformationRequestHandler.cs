/*
 * Builds one invoice's full view after checking the caller's Fatura permission: header fields come
 * from p_fat_FaturaUstBilgiGetir and lines from p_fat_NewFaturaSatirlariGetir. The header call
 * runs first and must succeed with at least one row before the lines are read. The line rows are
 * mapped to InstallmentInvoiceCancelLinesDto once and attached to every mapped header row; only
 * the first header is returned. Any exception is caught and returned as a Fail response with its
 * message. This covers the checks here as well as the repository, the int conversion, the boolean
 * conversions and the mapping.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceInformation;

public class GetInvoiceInformationRequestHandler: IRequestHandler<GetInvoiceInformationRequest, Response<GetInvoiceInformationResponse>>
{
    /// <summary>
    /// Executes both stored procedures; it is set once by the constructor.
    /// </summary>
    private IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Source of the current user's permissions; only Fatura is read.
    /// </summary>
    private UserPermissionService _permission;

    /// <summary>
    /// Both dependencies are stored as given; no null checks are made on them.
    /// </summary>
    public GetInvoiceInformationRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    /// <summary>
    /// Each step throws on failure, so a later step never runs after an earlier one fails. The
    /// single catch converts whatever was thrown into a Fail response.
    /// </summary>
    public async Task<Response<GetInvoiceInformationResponse>> Handle(GetInvoiceInformationRequest request,
        CancellationToken cancellationToken)
    {
        // The try covers the whole body, so no exception escapes Handle.
        try
        {
            // Checked before either query, so an unauthorized caller triggers no database work;
            // the ForbiddenException is caught by this method's own catch and returned as a Fail.
            if (_permission.UserPermissions.Fatura == false)
                throw new ForbiddenException();

            // The header procedure receives the id as the request's string, unchanged.
            var parameters =
                new Dictionary<string, object>
                {
                    ["@FaturaID"] = request.InvoiceID
                };
            // Unlike the lines query, this call returns a wrapper whose IsSuccess, ErrorMessage
            // and Data are checked below; no cancellation token is passed to it.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<FaturaBilgileri>(
                "p_fat_FaturaUstBilgiGetir",
                parameters);
            // A null wrapper and a failed call both stop here. The repository's ErrorMessage is
            // preferred, and the fixed fallback text is used only when the wrapper or its message
            // is null.
            if (result == null || !result.IsSuccess)
            {
                // A plain Exception carries the message to the catch, which adds the prefix: a
                // repository error text E comes back as the fixed prefix followed by E.
                throw new Exception(result?.ErrorMessage ?? "Fatura bilgileri okunurken beklenmedik bir hata olustu.");
            }

            // A successful call with no rows means nothing matched the id; rejecting it here also
            // guarantees that FirstOrDefault below returns a non-null DTO.
            if (result.Data == null || !result.Data.Any())
            {
                // Its message passes through the catch and follows the fixed prefix in the Fail
                // response.
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException(
                    "Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // The lines procedure gets the id converted to int, so "1042" becomes 1042. A
            // non-numeric value throws FormatException and one beyond Int32 range throws
            // OverflowException, both ending as a Fail. By then the header query has already run
            // with the string.
            var parameters2 = new Dictionary<string, object>
            {
                ["@FaturaID"] = Convert.ToInt32(request.InvoiceID)
            };

            // Two result sets are read but only the first set (Item1) is used; CancellationToken.None means the
            // request's token does not reach this query.
            var result2 =
                await _storedProcedureRepository
                    .ExecuteQueryMultipleAsync<TaksitliFaturaIptalKalem, TaksitliFaturaIptalKalem2>(
                        "p_fat_NewFaturaSatirlariGetir", parameters2, CancellationToken.None);

            // Mapped once, before the headers, with one DTO per line row in procedure order; an
            // empty Item1 gives an invoice with no lines. This mapping matches the one in
            // GetInvoiceLineWithInvoiceIDRequestHandler, so the two must change together.
            var dtoListkalem = result2.Item1.Select(x => new InstallmentInvoiceCancelLinesDto
            {
                Row = x.Sira,
                NextRow = x.GercekSira,
                StockTransactionId = x.StokHareketleriID,
                BranchId = x.SubeID,
                StockId = x.StokID,
                StockCode = x.StokKod,
                Barcode = x.Barkod,
                StockName = x.StokIsim,
                TransactionDate = x.IslemTarihi,
                DocumentNo = x.BelgeNo,
                DocumentType = x.BelgeTipi,
                WarehouseId = x.DepoID,
                SalesRepId = x.Plasiyer,
                InOut = x.GC,
                Quantity = x.Miktar,
                Unit = x.Birim,
                BaseQuantity = x.TemelMiktar,
                BaseUnit = x.TemelBirim,
                Price = x.Fiyat,
                Amount = x.Tutar,
                CurrencyPrice = x.DovizFiyat,
                CurrencyId = x.DovizID,
                CurrencyCode = x.DovizKod,
                CurrencyAmount = x.DovizTutar,
                Description = x.Aciklama,
                CreatedDate = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                ModifiedDate = x.DuzenlemeTarihi,
                ModifiedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedBy = x.SilenKullanici,
                DeletedDate = x.SilinenTarih,
                ExchangeRate = x.Kur,
                Vat = x.Kdv,
                VatIncluded = x.KdvDahil,
                VatUnitPrice = x.KdvliBirimFiyat,
                VatAmount = x.KdvliTutar,
                Discount1 = x.Iskonto1,
                Discount2 = x.Iskonto2,
                Discount3 = x.Iskonto3,
                Discount4 = x.Iskonto4,
                Discount5 = x.Iskonto5,
                Discount6 = x.Iskonto6,
                DiscountAmount1 = x.IskontoTutar1,
                DiscountAmount2 = x.IskontoTutar2,
                DiscountAmount3 = x.IskontoTutar3,
                DiscountAmount4 = x.IskontoTutar4,
                DiscountAmount5 = x.IskontoTutar5,
                DiscountAmount6 = x.IskontoTutar6,
                DiscountedAmount = x.IndirimliTutar,
                TotalDiscount = x.IndirimTutari,
                VatDiscountedAmount = x.KdvliIndirimliTutar,
                Maturity = x.Vade,
                WithholdingShare = x.TevkifatPay,
                WithholdingBase = x.TevkifatPayda,
                Note1 = x.Aciklama1,
                Note2 = x.Aciklama2,
                Note3 = x.Aciklama3,
                Note4 = x.Aciklama4,
                Note5 = x.Aciklama5,
                Note6 = x.Aciklama6,
                VatTotal = x.KdvTutari,
                Serial = x.Seri,
                LimitWarning = x.LimitUyarisi,
                NegativeBalanceWarning = x.EksiBakiyeUyarisi,
                StopIfOverLimit = x.LimitDisindaIslemiDurdur,
                StopIfNegativeBalance = x.EksiBakiyedeIslemiDurdur,
                MinimumStock = x.MinimumStok,
                MaximumStock = x.MaxsimumStok,
                OldQuantity = x.EskiMiktar,
                ConnectionId = x.BaglantiID,
                ConnectionDocumentNo = x.BaglantiBelgeNo,
                IsService = x.Hizmet,
                GuidId = x.GuidID,
                ExcludedVatUnitPrice = x.KdvsizBirimFiyat,
                ExcludedVatDiscountedUnitPrice = x.KdvsizIndirimliBirimFiyat,
                SpecialConsumptionTax = x.Otv,
                SctUnitPrice = x.OtvliBirimFiyat,
                SctAmount = x.OtvliTutar,
                SctTotal = x.OtvTutari,
                SctDescription = x.OTVAciklama,
                CttDescription = x.OIVAciklama,
                StockSeries = x.StokSerisi,
                ExemptionCode = x.IstisnaKodu,
                ExemptionDescription = x.IstisnaAciklama,
                WithholdingCode = x.TevkifatKodu,
                WithholdingDescription = x.tevkifatAciklama,
                CttCode = x.OIVKodu,
                SctCode = x.OTVKodu,
                CommunicationTax = x.Oiv,
                CttUnitPrice = x.OivliBirimFiyat,
                CttAmount = x.OivliTutar,
                CttTotal = x.OivTutari,
                CustomsTariffNo = x.GtipNo,
                DeliveryAddress = x.TeslimAdres,
                DeliveryCountry = x.TeslimUlke,
                DeliveryCity = x.TeslimIl,
                DeliveryCondition = x.TeslimSarti,
                TransportType = x.TasimaSekli,
                PackageType = x.KapCinsi,
                BoxQuantity = x.KoliAdeti,
                GroupCode1Id = x.GrupKodu1ID,
                SpecificGravity = x.OzgulKutle
            }).ToList();
            // Each header row becomes an InvoiceInformationDto. The flag columns go through
            // Convert.ToBoolean, and a value it cannot convert throws and ends as a Fail response.
            // Every mapped header gets the same dtoListkalem list instance as its invoiceLines,
            // not a copy.
            var dtoList = result.Data.Select(x => new InvoiceInformationDto
            {
                InvoiceId = x.FaturaID,
                BranchId = x.SubeID,
                InvoiceKind = x.FaturaTuru,
                InvoiceType = x.FaturaTipi,
                InvoiceNumber = x.FaturaNo,
                InvoiceDate = x.FaturaTarihi,
                InvoiceTime = x.FaturaSaati,
                DueDay = x.VadeGunu,
                DueDate = x.VadeTarihi,
                AK = x.AK,
                GroupCode1Id = x.GrupKodu1ID,
                GroupCode1 = x.GrupKod,
                GroupCode2Id = x.GrupKodu2ID,
                GroupCode2 = x.GrupKod2,
                IsPosted = Convert.ToBoolean(x.Muhasebelestirilmis),
                IsInvoiced = Convert.ToBoolean(x.FaturasiKesilmis),
                IsCancelled = Convert.ToBoolean(x.FaturasiIptal),
                PostToCustomerTransaction = Convert.ToBoolean(x.CariHareketineIslensin),
                PostToStockTransaction = Convert.ToBoolean(x.StokHareketineIslensin),
                DiscountAmount = x.IskontoTutari,
                DiscountRate = x.IskontoOrani,
                IsCurrency = x.Dovizli,
                DefaultCurrencyId = x.DovizVarsayilanID,
                CurrencyCode = x.DovizBirim,
                DefaultCurrencyRate = x.DovizVarsayilanKur,
                Total = x.Toplam,
                SubTotal = x.AraToplam,
                LineDiscount = x.SatirIskontosu,
                CalculatedVat = x.HesaplananKdv,
                SubDiscount = x.AltIskonto,
                WithholdingAmount = x.TevkifatTutari,
                TotalDiscount = x.ToplamIskonto,
                PayableVat = x.OdenecekKdv,
                GrandTotal = x.GenelToplam,
                SalesmanId = x.PlasiyerID,
                SalesmanCode = x.Plasiyer,
                CustomerId = x.CariID,
                CustomerCode = x.CariKodu,
                CustomerName = x.CariIsim,
                CustomerAddress = x.CariAdres,
                CustomerTaxOffice = x.CariVergiDairesi,
                CustomerTaxNumber = x.CariVergiNumarasi,
                CustomerPhone = x.CariTelefon,
                CustomerMobile = x.CariCepTelefonu,
                CustomerCity = x.CariIl,
                CustomerDistrict = x.CariIlce,
                CustomerCountry = x.CariUlke,
                DeliveryCustomerId = x.TeslimCariID,
                DeliveryCustomerCode = x.TeslimCariKodu,
                DeliveryCustomerName = x.TeslimCariIsim,
                DeliveryCustomerAddress = x.TeslimCariAdres,
                DeliveryCustomerDistrict = x.TeslimCariIlce,
                DeliveryCustomerCity = x.TeslimCariIl,
                DeliveryCustomerCountry = x.TeslimCariUlke,
                DeliveryCustomerPhone = x.TeslimCariTelefon,
                DeliveryCustomerMobile = x.TeslimCariCepTelefonu,
                Description1 = x.Aciklama1,
                Description2 = x.Aciklama2,
                Description3 = x.Aciklama3,
                Description4 = x.Aciklama4,
                Description5 = x.Aciklama5,
                Description6 = x.Aciklama6,
                CreatedDate = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                ModifiedDate = x.DuzenlemeTarihi,
                ModifiedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedDate = x.SilinenTarih,
                DeletedBy = x.SilenKullanici,
                RelatedDocumentNo = x.BaglantiBelgeNo,
                PostToCustomerCurrencyTransaction = Convert.ToBoolean(x.CariDovizHareketineIsle),
                ExtraDeductions = x.EkKesintiler,
                ExciseTaxAmount = x.OtvTutari,
                Rounding = x.Yuvarlama,
                GeneralUnitPrice = x.G_BirimFiyat,
                PriceTransfer = x.G_FiyatAktar,
                PriceRate = x.G_FiyatOran,
                DiscountRate1 = x.G_IskontoOrani1,
                DiscountRate2 = x.G_IskontoOrani2,
                DiscountRate3 = x.G_IskontoOrani3,
                DiscountRate4 = x.G_IskontoOrani4,
                DiscountRate5 = x.G_IskontoOrani5,
                DiscountRate6 = x.G_IskontoOrani6,
                DiscountAmount1 = x.G_IskontoTutari1,
                DiscountAmount2 = x.G_IskontoTutari2,
                DiscountAmount3 = x.G_IskontoTutari3,
                DiscountAmount4 = x.G_IskontoTutari4,
                DiscountAmount5 = x.G_IskontoTutari5,
                DiscountAmount6 = x.G_IskontoTutari6,
                SpecialDiscount = x.G_OzelIskonto,
                SpecialDiscountAmount = x.G_OzelIskontoTutar,
                OrderStatus = Convert.ToBoolean(x.SiparisDurumu),
                ETTN = x.ETTN,
                GibDocumentType = x.GibBelgeTipi,
                GibDocumentKind = x.GibBelgeTuru,
                GibDocumentNo = x.GibBelgeNo,
                GibMailbox = x.GibPostaKutusu,
                GibSendType = x.GibGonderimTipi,
                SpendingUnitTaxNo = x.HarcamaBirimiVergiNo,
                GibSendStatus = Convert.ToBoolean(x.GibGonderimDurumu),
                SendPaymentInfo = Convert.ToBoolean(x.OdemeBilgisiGonder),
                PaymentDate = x.OdemeTarihi,
                PaymentType = x.OdemeSekli,
                PaymentCode = x.OdemeKodu,
                PaymentChannel = x.OdemeKanali,
                PaymentAccountNo = x.OdemeHesapNo,
                Address = x.Adres,
                VehiclePlateNo = x.AracPlakano,
                TrailerPlate = x.DorsePlaka,
                ExtraDocumentId = x.EkDokumanID,
                ExtraDocumentDate = x.EkDokumanTarihi,
                City = x.Il,
                District = x.Ilce,
                PostalCode = x.PostaKodu,
                DispatchDate = x.SevkTarihi,
                DispatchTime = x.SevkSaati,
                OrderNumber = x.SiparisNumarasi,
                OrderDate = x.SiparisTarihi,
                DriverName = x.SoforAdi,
                DriverSurname = x.SoforSoyadi,
                DriverTcNo = x.SoforTcNo,
                CarrierTitle = x.TasiyiciUnvan,
                CarrierTaxNo = x.TasiyiciVKNTCKN,
                TotalAmount = x.ToplamTutar,
                IsEInvoice = Convert.ToBoolean(x.EBelge),
                SendCurrencyEInvoice = Convert.ToBoolean(x.DovizliEFaturaGonder),
                InternetSaleWebAddress = x.InternetSatisWebAdresi,
                InternetSalePaymentDate = x.InternetSatisOdemeTarihi,
                InternetSalePaymentType = x.InternetSatisOdemeSekli,
                InternetSalePaymentTool = x.InternetSatisOdemeAraci,
                InternetSaleDispatchDate = x.InternetSatisGonderimTarihi,
                InternetSaleCarrierTitle = x.InternetSatisTasiyanUnvan,
                InternetSaleCarrierTaxNo = x.InternetSatisTasiyanVKN,
                invoiceLines = dtoListkalem
            }).ToList();

            // Only the first header survives: if the procedure returns two rows, both are mapped
            // and the second is dropped. Because empty data was rejected above, Data is never null
            // on this path.
            var response = new GetInvoiceInformationResponse
            {
                Data = dtoList.FirstOrDefault(),
            };

            // The success carries a non-null Data with the line list attached.
            return Response<GetInvoiceInformationResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // Catches everything, including ForbiddenException and the no-records exception thrown
            // above. The result is a Fail whose single message is a fixed prefix plus ex.Message,
            // so the exception type itself is not reported to the caller.
            return Response<GetInvoiceInformationResponse>.Fail(
                new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
