/*
 * Runs the document report query. It first requires both the stock and the stock-report permission
 * flags. It then packs every request filter into a named parameter set, runs the stored procedure
 * pr_GetAllDocumentReport, and projects each returned StokTransferRaporu row into a
 * StockTransferReportDto. Text filters go through the NVarChar helper with an empty-string
 * fallback, while dates and the two flags go through their own helpers. The handler keeps no state
 * between calls beyond the injected repository and permission service, and every failure, a
 * permission denial included, comes back as a failed Response rather than a thrown exception.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Invoice.GetAllDocumentReport;

/// <summary>
/// MediatR handler for GetAllDocumentReportRequest; it returns every row the stored procedure
/// yields in one list and applies no paging or further filtering of its own.
/// </summary>
public class GetAllDocumentReportRequestHandler : IRequestHandler<GetAllDocumentReportRequest, Models.Response<GetAllDocumentReportResponse>>
{
    /// <summary>
    /// Executes the named stored procedure with the parameter dictionary built in Handle; the rows
    /// come back in the result's Data property, which is read below.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the current user's permission flags; Handle reads Stok and StokRapor from it before
    /// any database call is made.
    /// </summary>
    private readonly UserPermissionService _permission;
    public GetAllDocumentReportRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        IStockRepository stockRepository
    )
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    /// <summary>
    /// Returns a success Response holding the mapped rows, or a failed Response whose message is a
    /// fixed prefix plus the caught exception's message; exceptions raised inside the try block do
    /// not reach the caller.
    /// </summary>
    public async Task<Models.Response<GetAllDocumentReportResponse>> Handle(GetAllDocumentReportRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags must be true; lacking either Stok or StokRapor throws ForbiddenException,
            // which the catch below turns into a failed Response like any other error.
            if (!_permission.UserPermissions.Stok)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.StokRapor)
                throw new ForbiddenException();

            // Each key is passed as a procedure parameter name. For a text filter, if NVarChar
            // returns null the ?? substitutes the helper's result for an empty string, so the
            // procedure gets a value for every text parameter; for example CurrentCode = null
            // sends NVarChar("") when the helper yields null. Dates go through DateTime2 and
            // DeletedReport and Details through BooleanBit with no fallback.
            var spParams = new Dictionary<string, object>
            {
                { "DocumentNo", ParamHelpers.NVarChar(request.DocumentNo) ?? ParamHelpers.NVarChar("") },
                { "Date", ParamHelpers.DateTime2(request.Date) },
                { "Date2", ParamHelpers.DateTime2(request.Date2) },
                { "Gentre", ParamHelpers.NVarChar(request.Gentre) ?? ParamHelpers.NVarChar("") },
                { "Type", ParamHelpers.NVarChar(request.Type) ?? ParamHelpers.NVarChar("") },
                { "CurrentCode", ParamHelpers.NVarChar(request.CurrentCode) ?? ParamHelpers.NVarChar("") },
                { "CurrentName", ParamHelpers.NVarChar(request.CurrentName) ?? ParamHelpers.NVarChar("") },
                { "Status", ParamHelpers.NVarChar(request.Status) ?? ParamHelpers.NVarChar("") },
                { "DateOfRegistration", ParamHelpers.DateTime2(request.DateOfRegistration) },
                { "DateOfRegistration2", ParamHelpers.DateTime2(request.DateOfRegistration2) },
                { "RegisteredUser", ParamHelpers.NVarChar(request.RegisteredUser) ?? ParamHelpers.NVarChar("") },
                { "EditedUser", ParamHelpers.NVarChar(request.EditedUser) ?? ParamHelpers.NVarChar("") },
                { "CurrentGroupCode", ParamHelpers.NVarChar(request.CurrentGroupCode) ?? ParamHelpers.NVarChar("") },
                { "CurrentGroupCode2", ParamHelpers.NVarChar(request.CurrentGroupCode2) ?? ParamHelpers.NVarChar("") },
                { "CurrentGroupCode3", ParamHelpers.NVarChar(request.CurrentGroupCode3) ?? ParamHelpers.NVarChar("") },
                { "CurrentGroupCode4", ParamHelpers.NVarChar(request.CurrentGroupCode4) ?? ParamHelpers.NVarChar("") },
                { "CurrentGroupCode5", ParamHelpers.NVarChar(request.CurrentGroupCode5) ?? ParamHelpers.NVarChar("") },
                { "CurrentGroupCode6", ParamHelpers.NVarChar(request.CurrentGroupCode6) ?? ParamHelpers.NVarChar("") },
                { "DeletedReport", ParamHelpers.BooleanBit(request.DeletedReport) },
                { "Details", ParamHelpers.BooleanBit(request.Details) },
            };
           var listResult = await _storedProcedureRepository.ExecuteQueryAsync<StokTransferRaporu>("pr_GetAllDocumentReport", spParams);
            // Copies each row column for column into a StockTransferReportDto, keeping the order
            // the procedure returned; nothing is computed here, so a new report column needs a
            // property on both StokTransferRaporu and the DTO plus a line in this initializer.
            var response = new GetAllDocumentReportResponse
            {
                Data = listResult.Data.Select(x => new StockTransferReportDto
                {
                    InvoiceId = x.FaturaID,
                    InvoiceTypeReal = x.FaturaTipiGercek,
                    InvoiceNo = x.FaturaNo,
                    InvoiceDate = x.FaturaTarihi,
                    InvoiceTime = x.FaturaSaati,
                    CustomerName = x.CariIsim,
                    CustomerTaxNumber = x.CariVergiNumarasi,
                    DueDay = x.VadeGunu,
                    DueDate = x.VadeTarihi,
                    AK = x.AK,
                    TotalAmount = x.GenelToplam,
                    Currency = x.DovizBirimi,
                    CurrencyAmount = x.DovizTutar,
                    SubTotal = x.Toplam,
                    IntermediateTotal = x.AraToplam,
                    LineDiscount = x.SatirIskontosu,
                    CalculatedVAT = x.HesaplananKdv,
                    AdditionalDiscount = x.AltIskonto,
                    WithholdingAmount = x.TevkifatTutari,
                    ExciseTaxAmount = x.OtvTutari,
                    DiscountRate = x.IskontoOrani,
                    DiscountAmount = x.IskontoTutari,
                    TotalDiscount = x.ToplamIskonto,
                    PayableVAT = x.OdenecekKdv,
                    CustomerAddress = x.CariAdres,
                    CustomerTaxOffice = x.CariVergiDairesi,
                    CustomerPhone = x.CariTelefon,
                    CustomerMobile = x.CariCepTelefonu,
                    CustomerCity = x.CariIl,
                    CustomerDistrict = x.CariIlce,
                    Description1 =x.Aciklama1,
                    Description2 = x.Aciklama2, 
                    Description3 = x.Aciklama3, 
                    Description4 = x.Aciklama4, 
                    Description5 = x.Aciklama5,
                    Description6 = x.Aciklama6,
                    GibDocumentType = x.GibBelgeTipi,
                    GibDocumentCategory = x.GibBelgeTuru,
                    GibDocumentNo = x.GibBelgeNo,
                    ETTN = x.ETTN,
                    OrderStatus = x.SiparisDurumu, 
                    IsCurrencyInvoice = x.Dovizli, 
                    ApplyToCustomerCurrencyMovement = x.CariDovizHareketineIsle,
                    IsAccounted = x.Muhasebelestirilmis,
                    IsInvoiced = x.FaturasiKesilmis,
                    ApplyToStockMovement = x.StokHareketineIslensin,
                    ApplyToCustomerMovement = x.CariHareketineIslensin,
                    IsCancelled = x.FaturasiIptal,
                    CreatedDate = x.KayitTarihi,
                    CreatedBy = x.KayitYapanKullanici,
                    ModifiedDate = x.DuzenlemeTarihi,
                    ModifiedBy = x.DuzenlemeYapanKullanici,
                    InvoiceCategory = x.FaturaTuru,
                }).ToList()
            };

            return Models.Response<GetAllDocumentReportResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // Any exception from the permission checks, the procedure call or the mapping ends
            // here; only its Message survives, so the caller never sees the exception type or
            // stack trace.
            return Models.Response<GetAllDocumentReportResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}
