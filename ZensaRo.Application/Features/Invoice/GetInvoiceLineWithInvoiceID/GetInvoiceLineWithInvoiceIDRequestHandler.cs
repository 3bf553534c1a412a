/*
 * Returns every line of one invoice after checking the caller's Fatura permission. The handler
 * passes the request's InvoiceID string straight to the p_fat_NewFaturaSatirlariGetir stored
 * procedure as @FaturaID and takes the first result set. It copies each row field by field into an
 * InstallmentInvoiceCancelLinesDto, wraps the list in GetInvoiceLineWithInvoiceIDResponse and
 * returns it as a success. Every exception is caught and turned into a Fail response, so callers
 * never receive a thrown exception. That includes the permission and no-records exceptions the
 * handler throws itself.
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

namespace ZensaRo.Application.Features.Invoice.GetInvoiceLineWithInvoiceID;

public class GetInvoiceLineWithInvoiceIDRequestHandler: IRequestHandler<GetInvoiceLineWithInvoiceIDRequest, Response<GetInvoiceLineWithInvoiceIDResponse>>
{
    /// <summary>
    /// Runs the stored procedure; it is set once by the constructor and only read afterwards.
    /// </summary>
    private IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the current user's permissions; only the Fatura flag is consulted.
    /// </summary>
    private UserPermissionService _permission;
    public GetInvoiceLineWithInvoiceIDRequestHandler( IStoredProcedureRepository storedProcedureRepository,UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission=permission;
    }
    /// <summary>
    /// The steps run in a fixed order: permission check, procedure call, null check, mapping. Any
    /// step can throw, and the catch at the end turns the throw into a Fail response carrying the
    /// exception's message.
    /// </summary>
    public async Task<Response<GetInvoiceLineWithInvoiceIDResponse>> Handle(GetInvoiceLineWithInvoiceIDRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Checked before any database work, so a user without the Fatura permission causes no
            // query; the ForbiddenException is caught by this method's own catch and returned as a
            // Fail.
            if (_permission.UserPermissions.Fatura == false)
                throw new ForbiddenException();
            // The id goes in as the raw request string, whereas the header handler converts it to
            // int before calling the same procedure.
            var parameters3 = new Dictionary<string, object>
            {
                ["@FaturaID"] = request.InvoiceID
            };

            // Reads two result sets typed as TaksitliFaturaIptalKalem and
            // TaksitliFaturaIptalKalem2, but only the first set (Item1) is used below; CancellationToken.None is
            // passed, so the request's token does not reach this query.
            var result = await _storedProcedureRepository.ExecuteQueryMultipleAsync<TaksitliFaturaIptalKalem,TaksitliFaturaIptalKalem2>("p_fat_NewFaturaSatirlariGetir",parameters3, CancellationToken.None);

            // Only a null Item1 counts as no records; an empty but non-null table passes this
            // check and yields a success whose Data is an empty list.
            if (result.Item1 == null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException(
                    "Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }
            // One DTO per row, in the order the procedure returned them: three rows give a Data
            // list of three. The same field mapping is repeated in
            // GetInvoiceInformationRequestHandler, so the two must change together.
            var dtoList = result.Item1.Select(x => new InstallmentInvoiceCancelLinesDto
            {
                Row=x.Sira,
                NextRow=x.GercekSira,
                StockTransactionId=x.StokHareketleriID,
                BranchId=x.SubeID,
                StockId=x.StokID,
                StockCode=x.StokKod,
                Barcode=x.Barkod,
                StockName=x.StokIsim,
                TransactionDate=x.IslemTarihi,
                DocumentNo=x.BelgeNo,
                DocumentType=x.BelgeTipi,
                WarehouseId=x.DepoID,
                SalesRepId=x.Plasiyer,
                InOut=x.GC,
                Quantity=x.Miktar,
                Unit=x.Birim,
                BaseQuantity=x.TemelMiktar,
                BaseUnit=x.TemelBirim,
                Price=x.Fiyat,
                Amount=x.Tutar,
                CurrencyPrice=x.DovizFiyat,
                CurrencyId=x.DovizID,
                CurrencyCode=x.DovizKod,
                CurrencyAmount=x.DovizTutar,
                Description=x.Aciklama,
                CreatedDate=x.KayitTarihi,
                CreatedBy=x.KayitYapanKullanici,
                ModifiedDate=x.DuzenlemeTarihi,
                ModifiedBy=x.DuzenlemeYapanKullanici,
                IsDeleted=x.Silindi,
                DeletedBy=x.SilenKullanici,
                DeletedDate=x.SilinenTarih,
                ExchangeRate=x.Kur,
                Vat=x.Kdv,
                VatIncluded=x.KdvDahil,
                VatUnitPrice=x.KdvliBirimFiyat,
                VatAmount=x.KdvliTutar,
                Discount1=x.Iskonto1,
                Discount2=x.Iskonto2,
                Discount3=x.Iskonto3,
                Discount4=x.Iskonto4,
                Discount5=x.Iskonto5,
                Discount6=x.Iskonto6,
                DiscountAmount1=x.IskontoTutar1,
                DiscountAmount2=x.IskontoTutar2,
                DiscountAmount3=x.IskontoTutar3,
                DiscountAmount4=x.IskontoTutar4,
                DiscountAmount5=x.IskontoTutar5,
                DiscountAmount6=x.IskontoTutar6,
                DiscountedAmount=x.IndirimliTutar,
                TotalDiscount=x.IndirimTutari,
                VatDiscountedAmount=x.KdvliIndirimliTutar,
                Maturity=x.Vade,
                WithholdingShare=x.TevkifatPay,
                WithholdingBase=x.TevkifatPayda,
                Note1=x.Aciklama1,
                Note2=x.Aciklama2,
                Note3=x.Aciklama3,
                Note4=x.Aciklama4,
                Note5=x.Aciklama5,
                Note6=x.Aciklama6,
                VatTotal=x.KdvTutari,
                Serial=x.Seri,
                LimitWarning=x.LimitUyarisi,
                NegativeBalanceWarning=x.EksiBakiyeUyarisi,
                StopIfOverLimit=x.LimitDisindaIslemiDurdur,
                StopIfNegativeBalance=x.EksiBakiyedeIslemiDurdur,
                MinimumStock=x.MinimumStok,
                MaximumStock=x.MaxsimumStok,
                OldQuantity=x.EskiMiktar,
                ConnectionId=x.BaglantiID,
                ConnectionDocumentNo=x.BaglantiBelgeNo,
                IsService=x.Hizmet,
                GuidId=x.GuidID,
                ExcludedVatUnitPrice=x.KdvsizBirimFiyat,
                ExcludedVatDiscountedUnitPrice=x.KdvsizIndirimliBirimFiyat,
                SpecialConsumptionTax=x.Otv,
                SctUnitPrice=x.OtvliBirimFiyat,
                SctAmount=x.OtvliTutar,
                SctTotal=x.OtvTutari,
                SctDescription=x.OTVAciklama,
                CttDescription=x.OIVAciklama,
                StockSeries=x.StokSerisi,
                ExemptionCode=x.IstisnaKodu,
                ExemptionDescription=x.IstisnaAciklama,
                WithholdingCode=x.TevkifatKodu,
                WithholdingDescription=x.tevkifatAciklama,
                CttCode=x.OIVKodu,
                SctCode=x.OTVKodu,
                CommunicationTax=x.Oiv,
                CttUnitPrice=x.OivliBirimFiyat,
                CttAmount=x.OivliTutar,
                CttTotal=x.OivTutari,
                CustomsTariffNo=x.GtipNo,
                DeliveryAddress=x.TeslimAdres,
                DeliveryCountry=x.TeslimUlke,
                DeliveryCity=x.TeslimIl,
                DeliveryCondition=x.TeslimSarti,
                TransportType=x.TasimaSekli,
                PackageType=x.KapCinsi,
                BoxQuantity=x.KoliAdeti,
                GroupCode1Id=x.GrupKodu1ID,
                SpecificGravity=x.OzgulKutle
            }).ToList();
            // On this path Data is always a list, possibly empty, never null.
            var response = new GetInvoiceLineWithInvoiceIDResponse
            {
                Data = dtoList
            };

            return Response<GetInvoiceLineWithInvoiceIDResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // Every exception ends here as a Fail with one message, a fixed prefix followed by
            // ex.Message; a permission failure therefore reads as the prefix plus
            // ForbiddenException's message.
            return Response<GetInvoiceLineWithInvoiceIDResponse>.Fail(
                new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
