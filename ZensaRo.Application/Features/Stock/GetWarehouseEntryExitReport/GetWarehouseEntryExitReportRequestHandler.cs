/*
 * Builds the paged warehouse entry and exit report. Handle checks the Depo permission flag, then
 * copies every filter value from the request into a WarehouseEntryExitReportFilter with a fixed
 * sort order. It passes that filter, with the page number and size, to
 * IInvoiceRepository.WarehouseEntryExitReport. Each returned faturaAGs row is mapped onto an
 * InvoiceAGDto, and the paging totals are taken from the repository result as they come. Every
 * exception, including the permission refusal, is caught and returned as a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetWarehouseEntryExitReport;

/// <summary>
/// MediatR resolves this handler for GetWarehouseEntryExitReportRequest, and it keeps only the two
/// injected services as state.
/// </summary>
public class GetWarehouseEntryExitReportRequestHandler
    : IRequestHandler<GetWarehouseEntryExitReportRequest, Response<GetWarehouseEntryExitReportResponse>>
{
    /// <summary>
    /// Consulted only for its Depo flag.
    /// </summary>
    private readonly UserPermissionService _permission;
    /// <summary>
    /// The report query itself runs in this repository, and the handler only shapes its input and
    /// output.
    /// </summary>
    private readonly IInvoiceRepository _invoiceRepository;

    public GetWarehouseEntryExitReportRequestHandler(
     IStoredProcedureRepository storedProcedureRepository,
     UserPermissionService permission,
     IStockRepository stockRepository,
     IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
        _invoiceRepository = invoiceRepository;
    }

    /// <summary>
    /// Returns one page of report rows together with the page figures reported by the repository.
    /// </summary>
    public async Task<Response<GetWarehouseEntryExitReportResponse>> Handle(GetWarehouseEntryExitReportRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The permission check comes before the filter is built, so a refused caller causes no
            // database work.
            if (!_permission.UserPermissions.Depo)
            {
                throw new ForbiddenException();
            }
            // List filters are assigned by reference, so a null list from the request reaches the
            // repository as null and an empty list as empty. SortColumn and isAscDsc are fixed
            // here, so every page is ordered by the same column in descending order whatever the
            // request holds.
            var filter = new WarehouseEntryExitReportFilter()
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
                SortColumn = " FaturaID ",
                isAscDsc = "DESC",
                fatTru = request.fatTru
            };
            // The casts unwrap the nullable paging values. The defaults ask for page 1 of size 10,
            // and a request with PageNumber 3 and PageSize 25 asks for page 3 with 25 rows per
            // page. An explicit null throws InvalidOperationException, which the catch turns into
            // a Fail response.
            var result = await _invoiceRepository.WarehouseEntryExitReport(filter, (int)request.PageNumber, (int)request.PageSize);
            // Each repository row becomes one InvoiceAGDto by direct property copy, kept in the
            // order the repository returned, and ToList materializes the rows before the response
            // is built. If faturaAGs were null, Select would throw and the catch would return
            // Fail. TotalPages, TotalCount, PageNumber and PageSize come from the result rather
            // than the request, so they describe what the repository actually served.
            var response = new GetWarehouseEntryExitReportResponse
            {
                invoiceAGDtos = result.faturaAGs.Select(x => new InvoiceAGDto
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
                    PostToCustomerCurrencyTransaction = x.CariDovizHareketineIsle
                }).ToList(),
                TotalPages = result.TotalPages,
                TotalCount = result.TotalCount,
                PageNumber = result.PageNumber,
                PageSize = result.PageSize
            };
            return Response<GetWarehouseEntryExitReportResponse>.SuccessResult(Response<GetWarehouseEntryExitReportResponse>.SuccessResult(response).Data);
        }
        catch (Exception ex)
        {
            // The Fail message is a fixed prefix followed by ex.Message, so callers see the
            // forbidden, cast or database error text.
            return Response<GetWarehouseEntryExitReportResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
