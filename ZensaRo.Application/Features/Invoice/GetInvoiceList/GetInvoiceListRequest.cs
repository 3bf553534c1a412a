/*
 * Returns one page of invoices matching a set of filters. The handler checks invoice permission
 * and copies the request's filters into a WarehouseEntryExitReportFilter with a fixed sort. It
 * passes that filter, with the page number and size, to IInvoiceRepository.InvoiceList. Each
 * returned row is renamed field by field from the repository's Turkish-named entity into
 * InvoiceAGDto. The paging totals the repository reports are copied alongside. Any exception, the
 * permission failure included, comes back as a Fail response.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http.HttpResults;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Features.Invoice.GetInvoiceList;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceList;
public class GetInvoiceListRequest : IRequest<Response<GetInvoiceListResponse>>
{
    [SwaggerSchema(Nullable = true, Description = "Tarih1")]
    public DateTime? InvoiceDateFrom { get; set; } 

    [SwaggerSchema(Nullable = true, Description = "Tarih2")]
    public DateTime? InvoiceDateTo { get; set; }

    /// <summary>
    /// List filters start empty rather than null. A caller can omit any of them, and the filter
    /// object then receives an empty list instead of null.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "Türü")]
    public List<string> Kinds { get; set; } = new List<string>();

    /// <summary>
    /// Types takes the subtype names GetInvoiceTypesRequestHandler returns for the two invoice
    /// transactions.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "Tip ( İade ,Tevkifat ,İstisna ,İhraçKayıtlı, SGK, Konsinye, Proforma, HızlıSatış,Restaurant ,Tevkifatİade )")]
    public List<string> Types { get; set; } = new List<string>();

    [SwaggerSchema(Nullable = true, Description = "İptal")]
    public List<bool> Cancels { get; set; } = new List<bool>();

    [SwaggerSchema(Nullable = true, Description = "kkuls")]
    public List<string> Registrants { get; set; } = new List<string>();

    [SwaggerSchema(Nullable = true, Description = "dkuls")]
    public List<string> Changers { get; set; } = new List<string>();

    [SwaggerSchema(Nullable = true, Description = "cgrup1")]
    public List<int> cgrup1 { get; set; } = new List<int>();

    [SwaggerSchema(Nullable = true, Description = "cgrup2")]
    public List<int> cgrup2 { get; set; } = new List<int>();

    [SwaggerSchema(Nullable = true, Description = "cgrup3")]
    public List<int> cgrup3 { get; set; } = new List<int>();

    [SwaggerSchema(Nullable = true, Description = "cgrup4")]
    public List<int> cgrup4 { get; set; } = new List<int>();

    [SwaggerSchema(Nullable = true, Description = "cgrup5")]
    public List<int> cgrup5 { get; set; } = new List<int>();

    [SwaggerSchema(Nullable = true, Description = "cgrup6")]
    public List<int> cgrup6 { get; set; } = new List<int>();

    /// <summary>
    /// String filters default to an empty string, not null, and are passed on unchanged.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "CariKodFrom")]
    public string CustomerCodeFrom { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = true, Description = "CariKodTo")]
    public string CustomerCodeTo { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = true, Description = "CariIsim")]
    public string CustomerName { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = true, Description = "BelgeNo")]
    public string DocumentNumber { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = true, Description = "KayitTarihi1")]
    public DateTime? RegisterDateFrom { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Kayıt Bitiş Tarihi")]
    public DateTime? RegisterDateTo { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Dönüştürülmüş Belgeleri Göster")]
    public bool ShowConvertedDocuments { get; set; }

    /// <summary>
    /// fatTru is an enum here, but the handler sends its member name as a string. The default
    /// Fatura therefore reaches the repository as "Fatura".
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "fatTru ( SatisFaturasi, AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis, Fatura, Irsaliye, Siparis, Talep, Teklif, TalepTeklifListesi, AmbarGiris, AmbarCikis, AmbarGirisCikis, DepoTransferi, Masraf ")]
    public ZensaRo.Application.Enums.InvoiceOperation fatTru { get; set; } = ZensaRo.Application.Enums.InvoiceOperation.Fatura;

    /// <summary>
    /// PageNumber and PageSize are nullable, yet the handler reads .Value. An explicit null from
    /// the client throws InvalidOperationException, which ends as a Fail response. Omitted values
    /// keep the defaults 1 and 10.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "Sayfa Numarası")]
    public int? PageNumber { get; set; } = 1;

    [SwaggerSchema(Nullable = true, Description = "Sayfa Boyutu")]
    public int? PageSize { get; set; } = 10;
}

public class GetInvoiceListRequestHandler : IRequestHandler<GetInvoiceListRequest, Response<GetInvoiceListResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly Domain.Repositories.IInvoiceRepository _invoiceRepository;

    public GetInvoiceListRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission,
        Domain.Repositories.IStockRepository stockRepository,
        Domain.Repositories.IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
        _invoiceRepository = invoiceRepository;
    }

    public async Task<Response<GetInvoiceListResponse>> Handle(GetInvoiceListRequest request, CancellationToken cancellationToken)
       {
           try
           {
               // The check runs before any filter is built, so a user without invoice permission
               // causes no repository call.
               if (!_permission.UserPermissions.Fatura)
               {
                   throw new ForbiddenException();
               }

               // Each request filter is assigned unchanged to the like-named property, with three
               // exceptions. SortColumn and isAscDsc are fixed, so results always come newest
               // invoice date first. fatTru is turned into its enum member name with ToString, so
               // InvoiceOperation.Masraf arrives as "Masraf", and an integer with no named member
               // arrives as its digits. A new filter must be added to both the request and this
               // initializer, or it never reaches the repository.
               Domain.Entities.Invoice.WarehouseEntryExitReportFilter date = new Domain.Entities.Invoice.WarehouseEntryExitReportFilter()
               {
                   Cancels = request.Cancels,
                   Changers = request.Changers,
                   Kinds = request.Kinds,
                   Registrants = request.Registrants,
                   Types = request.Types,
                   cgrup1 = request.cgrup1,
                   cgrup2 = request.cgrup2,
                   cgrup3 = request.cgrup3,
                   cgrup4 = request.cgrup4,
                   cgrup5 = request.cgrup5,
                   cgrup6 = request.cgrup6,
                   InvoiceDateFrom = request.InvoiceDateFrom,
                   InvoiceDateTo = request.InvoiceDateTo,
                   CustomerCodeFrom = request.CustomerCodeFrom,
                   CustomerCodeTo = request.CustomerCodeTo,
                   CustomerName = request.CustomerName,
                   DocumentNumber = request.DocumentNumber,
                   RegisterDateFrom = request.RegisterDateFrom,
                   RegisterDateTo = request.RegisterDateTo,
                   ShowConvertedDocuments = request.ShowConvertedDocuments,
                   SortColumn = " FaturaTarihi ",
                   isAscDsc = "DESC",
                   fatTru = request.fatTru.ToString()
               };

               // The .Value reads happen here. The repository receives the page number and size
               // with no clamping, so 0 or negative values pass through unchanged.
               Domain.Entities.Invoice.WarehouseEntryExitReportResponse test2 = await _invoiceRepository.InvoiceList(date, request.PageNumber.Value, request.PageSize.Value);

               // The inner SuccessResult is built only so its Data can be read back and handed to
               // the outer SuccessResult, which makes the returned Response. Select throws if
               // faturaAGs is null, ending in the Fail branch; otherwise one DTO is made per row,
               // in the repository's order. FaturaTuru maps to InvoiceType and FaturaTipi to
               // InvoiceKind, so keep that pairing when adding fields. The four paging values come
               // from the repository's result, not from the request.
               return Response<GetInvoiceListResponse>.SuccessResult(Response<GetInvoiceListResponse>.SuccessResult(new GetInvoiceListResponse
               {
                   invoiceAGDtos = test2.faturaAGs.Select(x => new Models.Invoice.Dtos.InvoiceAGDto
                   {
                       InvoiceId = x.FaturaID,
                       BranchId = x.SubeID,
                       InvoiceType = x.FaturaTuru,
                       InvoiceKind = x.FaturaTipi,
                       DocumentStatus = x.BelgeDurumu,
                       RealInvoiceType = x.FaturaTipiGercek,
                       InvoiceNumber = x.FaturaNo,
                       InvoiceDate = x.FaturaTarihi,
                       InvoiceTime = x.FaturaSaati,
                       MaturityDay = x.VadeGunu,
                       MaturityDate = x.VadeTarihi,
                       DebitCredit = x.AK,
                       GroupCode = x.GrupKod,
                       GroupName = x.GrupIsim,
                       GroupCode2 = x.GrupKod2,
                       GroupName2 = x.GrupIsim2,
                       IsPosted = x.Muhasebelestirilmis,
                       IsInvoiced = x.FaturasiKesilmis,
                       IsCancelled = x.FaturasiIptal,
                       PostToCustomerTransaction = x.CariHareketineIslensin,
                       PostToStockTransaction = x.StokHareketineIslensin,
                       DiscountAmount = x.IskontoTutari,
                       DiscountRate = x.IskontoOrani,
                       Total = x.Toplam,
                       SubTotal = x.AraToplam,
                       LineDiscount = x.SatirIskontosu,
                       CalculatedVat = x.HesaplananKdv,
                       AdditionalDiscount = x.AltIskonto,
                       WithholdingAmount = x.TevkifatTutari,
                       TotalDiscount = x.ToplamIskonto,
                       PayableVat = x.OdenecekKdv,
                       GrandTotal = x.GenelToplam,
                       CustomerId = x.CariID,
                       CustomerCode = x.CariKod,
                       CustomerName = x.CariIsim,
                       CustomerAddress = x.CariAdres,
                       CustomerTaxOffice = x.CariVergiDairesi,
                       CustomerTaxNumber = x.CariVergiNumarasi,
                       CustomerPhone = x.CariTelefon,
                       CustomerMobilePhone = x.CariCepTelefonu,
                       CustomerDistrict = x.CariIlce,
                       CustomerCity = x.CariIl,
                       CustomerCountry = x.CariUlke,
                       CustomerRegion = x.CariBolge,                       
                       DeliveryCustomerCode = x.TeslimCariKod,
                       DeliveryCustomerName = x.TeslimCariIsim,
                       DeliveryCustomerAddress = x.TeslimCariAdres,
                       DeliveryCustomerDistrict = x.TeslimCariIlce,
                       DeliveryCustomerCity = x.TeslimCariIl,
                       DeliveryCustomerCountry = x.TeslimCariUlke,
                       DeliveryCustomerPhone = x.TeslimCariTelefon,
                       DeliveryCustomerMobilePhone = x.TeslimCariCepTelefonu,
                       Note1 = x.Aciklama1,
                       Note2 = x.Aciklama2,
                       Note3 = x.Aciklama3,
                       Note4 = x.Aciklama4,
                       Note5 = x.Aciklama5,
                       Note6 = x.Aciklama6,
                       CreatedDate = x.KayitTarihi,
                       CreatedBy = x.KayitYapanKullanici,
                       ModifiedDate = x.DuzenlemeTarihi,
                       ModifiedBy = x.DuzenlemeYapanKullanici,
                       CurrencyAmount = x.DovizTutar,
                       CurrencyCode = x.DovizKod,
                       AdditionalDeductions = x.EkKesintiler,
                       DefaultCurrencyId = x.DovizVarsayilanID,
                       IsForeignCurrency = x.Dovizli,
                       DefaultCurrencyRate = x.DovizVarsayilanKur,
                       SpecialConsumptionTaxAmount = x.OtvTutari,
                       SalesRepresentativeId = x.PlasiyerID,
                       SalesRepresentativeCode = x.PlasiyerKod,
                       SalesRepresentativeName = x.PlasiyerIsim,
                       PostToCustomerCurrencyTransaction = x.CariDovizHareketineIsle,
                       GibDocument = x.GibBelge,
                       GibDocumentNumber = x.GibBelgeNo,
                       GibDocumentType = x.GibBelgeTipi,
                       GibDocumentKind = x.GibBelgeTuru,
                       Ettn = x.ETTN
                   }).ToList(),
                   TotalPages = test2.TotalPages,
                   TotalCount = test2.TotalCount,
                   PageNumber = test2.PageNumber,
                   PageSize = test2.PageSize
               }).Data);
           }
           catch (Exception ex)
           {
               // A permission failure, a null page value and any repository error all end here as
               // the same Fail response. Only the exception message tells them apart.
               return Response<GetInvoiceListResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
           }
       }
   }

public class GetInvoiceListRequestValidator : AbstractValidator<GetInvoiceListRequest>
{
    public GetInvoiceListRequestValidator()
    {

    }
}
#region Dcto

public class GetInvoiceListResponse
{

    /// <summary>
    /// Has no initializer. The handler always assigns it, and it is an empty list when the page has
    /// no rows.
    /// </summary>
    public List<Models.Invoice.Dtos.InvoiceAGDto> invoiceAGDtos { get; set; }


    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
#endregion
