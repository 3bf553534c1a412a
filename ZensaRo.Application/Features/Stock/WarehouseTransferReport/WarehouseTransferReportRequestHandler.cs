/*
 * Answers a WarehouseTransferReportRequest in three steps: it checks two stock permissions, runs
 * the pr_GetAllDocumentReport stored procedure with the request's filters, and projects each
 * returned StokTransferRaporu row into a StockTransferReportDto. The permission checks read
 * UserPermissionService before any query runs, so a refused user never reaches the database. Any
 * exception is caught and returned as a failed Response carrying the exception text, including the
 * ForbiddenException thrown for missing permissions, so callers see a Fail result instead of an
 * exception.
 */
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Services;
using AutoMapper;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferReport;

public class WarehouseTransferReportRequestHandler : IRequestHandler<WarehouseTransferReportRequest, Response<WarehouseTransferReportResponse>>
{
    /// <summary>
    /// Executes the named procedure and returns its rows as the requested entity type.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Exposes the current user's permission flags.
    /// </summary>
    private readonly UserPermissionService _permission;
    public WarehouseTransferReportRequestHandler(IStoredProcedureRepository storedProcedureRepository,UserPermissionService permission,IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<WarehouseTransferReportResponse>> Handle(WarehouseTransferReportRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both the Stok flag and the StokRapor flag must be true. Failing either throws
            // ForbiddenException, which the catch below turns into a Fail response.
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }

            if (!_permission.UserPermissions.StokRapor)
            {
                throw new ForbiddenException();
            }
            // The keys must match the procedure's parameter names. Null filters stay in the
            // dictionary as null values. One entry is the fixed string "DT" rather than a request
            // value, so every call sends it.
            var parameters = new Dictionary<string, object>
            {
                { "DocumentNo", request.DocumentNo },
                { "Date", request.Date },
                { "Date2", request.Date2 },
                { "Gentre", "DT" },
                { "Type", request.Type },
                { "CurrentCode", request.CurrentCode },
                { "CurrentName", request.CurrentName },
                { "Status", request.Status },
                { "DateOfRegistration", request.DateOfRegistration },
                { "DateOfRegistration2", request.DateOfRegistration2 },
                { "RegisteredUser", request.RegisteredUser },
                { "EditedUser", request.EditedUser },
                { "CurrentGroupCode", request.CurrentGroupCode },
                { "CurrentGroupCode2", request.CurrentGroupCode2 },
                { "CurrentGroupCode3", request.CurrentGroupCode3 },
                { "CurrentGroupCode4", request.CurrentGroupCode4 },
                { "CurrentGroupCode5", request.CurrentGroupCode5 },
                { "CurrentGroupCode6", request.CurrentGroupCode6 },
                { "DeletedReport", request.DeletedReport },
                { "Details", request.Details }
            };
            // Awaited once, and its Data is enumerated a single time by the Select and ToList
            // below.
            var stockResult = await _storedProcedureRepository.ExecuteQueryAsync<StokTransferRaporu>("pr_GetAllDocumentReport", parameters);
            // Each DTO field is copied straight from the row with no computation; only the names
            // change, and AK and ETTN keep theirs. Select keeps the row order. If Data were null,
            // Select would throw ArgumentNullException, which would end up in the catch.
            return Response<WarehouseTransferReportResponse>.SuccessResult(new WarehouseTransferReportResponse
            {
                Data = stockResult.Data.Select(x => new ZensaRo.Application.Models.Stock.Dtos.StockTransferReportDto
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
                    Description1 = x.Aciklama1,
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
                    InvoiceCategory = x.FaturaTuru
                }).ToList()
            });
        }
        catch (Exception ex)
        {
            // Prefixes a fixed Turkish message to ex.Message. The caller therefore gets text only,
            // not the exception type.
            return Response<WarehouseTransferReportResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
