/*
 * Returns the lines of one invoice for instalment-invoice cancellation. Handle checks the caller's
 * Fatura permission and runs the p_fat_NewFaturaSatirlariGetir stored procedure with the invoice
 * id. It keeps only the first of the two result sets and copies each row field by field into an
 * English-named DTO. Every outcome, including a permission refusal, comes back as a Response value
 * rather than an exception, so callers read success or failure from the Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Invoice.InstallmentInvoiceCancelGetPen;

/// <summary>
/// MediatR handler for GetInstallmentInvoiceCancelLinesRequest; it keeps no state between calls
/// beyond the two injected services.
/// </summary>
public class GetInstallmentInvoiceCancelLinesRequestHandler : IRequestHandler<GetInstallmentInvoiceCancelLinesRequest, Response<GetInstallmentInvoiceCancelLinesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Only UserPermissions.Fatura is read from this service.
    /// </summary>
    private readonly UserPermissionService _permission;

    public GetInstallmentInvoiceCancelLinesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetInstallmentInvoiceCancelLinesResponse>> Handle(GetInstallmentInvoiceCancelLinesRequest request, CancellationToken cancellationToken)
    {
        // The try also covers the permission check, so every exception becomes a failed Response
        // instead of reaching the caller.
        try
        {
            // A user without the Fatura flag gets ForbiddenException, which the catch below turns
            // into an ordinary failed Response carrying its message.
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            // The key carries the @ prefix of the procedure's parameter name; request.InvoiceId is
            // sent as given, with no check here that the invoice exists.
            var parameters = new Dictionary<string, object>
            {
                 {"@FaturaID",request.InvoiceId }
            };

            // The procedure is read as two result sets, typed TaksitliFaturaIptalKalem and
            // TaksitliFaturaIptalKalem2, and the second is discarded. If the invoice has no lines,
            // the first set is empty and Data becomes an empty list, which is still a success.
            var (faturaIptalAliks, _) = await _storedProcedureRepository.ExecuteQueryMultipleAsync<TaksitliFaturaIptalKalem, TaksitliFaturaIptalKalem2>(
              "p_fat_NewFaturaSatirlariGetir", parameters);


            // One-to-one copy with no computation, so prices, discounts and tax amounts are
            // exactly what the procedure returned. A column shows up in the response only if it
            // exists on the row type and is also assigned in this initializer.
            var data = faturaIptalAliks.Select(x => new InstallmentInvoiceCancelLinesDto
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

            return Response<GetInstallmentInvoiceCancelLinesResponse>.SuccessResult(new GetInstallmentInvoiceCancelLinesResponse()
            {
                Data = data
            });
        }
        catch (Exception ex)
        {
            // Permission refusals, database errors and mapping errors all end here as a single
            // message: the fixed Turkish prefix followed by ex.Message.
            return Response<GetInstallmentInvoiceCancelLinesResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }

}
