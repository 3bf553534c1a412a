/*
 * Returns one page of invoices filtered for bulk delivery invoicing. Handle checks the Fatura
 * permission and copies the request's filters into a WarehouseEntryExitReportFilter with a fixed
 * descending FaturaID sort. It then asks the invoice repository for the requested page and maps
 * each returned row one-to-one into InvoiceAGDto. The paging figures the repository reports go
 * back with the rows. Any exception, including a permission refusal, becomes a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingList;

public class GetBulkDeliveryInvoicingListRequestHandler : IRequestHandler<GetBulkDeliveryInvoicingListRequest, Response<GetBulkDeliveryInvoicingListResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IInvoiceRepository _repository;

    public GetBulkDeliveryInvoicingListRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission, IStockRepository stockRepository,
        IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
        _repository = invoiceRepository;
    }

    public async Task<Response<GetBulkDeliveryInvoicingListResponse>> Handle(GetBulkDeliveryInvoicingListRequest request, CancellationToken cancellationToken)
    {
        try
        {

            // Without the Fatura flag the ForbiddenException is caught below and returned as a
            // failed Response, not a distinct status.
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            // Request fields are copied without trimming, defaulting or empty-to-null conversion.
            // How empty values filter is decided entirely by the repository.
            var filter = new WarehouseEntryExitReportFilter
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
                fatTru = request.fatTru.ToString()
            };

            // No bounds are checked, so a page number or size of 0 or below goes to the repository
            // unchanged. A null makes .Value throw InvalidOperationException, which the catch
            // reports.
            var data1 = await _repository.InvoiceList(filter, request.PageNumber.Value, request.PageSize.Value);
            // Each row of faturaAGs is copied field by field with no calculation, so totals, tax
            // and discount figures come straight from the repository. Any DTO field not assigned
            // here keeps its default value.
            var data = data1.faturaAGs.Select(x => new InvoiceAGDto()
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
            }).ToList();



            // TotalPages, TotalCount, PageNumber and PageSize come from the repository's result
            // rather than the request, so they describe the page actually returned.
            return Response<GetBulkDeliveryInvoicingListResponse>.SuccessResult(Response<GetBulkDeliveryInvoicingListResponse>.SuccessResult(new GetBulkDeliveryInvoicingListResponse()
            {
                invoiceAGDtos = data,
                TotalPages = data1.TotalPages,
                TotalCount = data1.TotalCount,
                PageNumber = data1.PageNumber,
                PageSize = data1.PageSize,

            }).Data);
        }
        catch (Exception ex)
        {
            // All failures share one message format: the fixed Turkish prefix plus the exception's
            // message.
            return Response<GetBulkDeliveryInvoicingListResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }

}
