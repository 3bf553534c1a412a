/*
 * Serves the stock inventory report. It checks the StokRapor permission, then maps the request
 * filters onto the named parameters of pr_StokEnvanterRaporu, runs that procedure through the
 * stored procedure repository, and copies each returned row into a StockInventoryReportDto. After
 * that it pages the whole mapped list in memory. Every exception, including the permission refusal
 * and the no-records case, is caught in the same method and turned into a failed Response carrying
 * the exception text, so a caller never receives a thrown error from this handler.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetStockInventoryReport;

public class GetStockInventoryReportRequestHandler : IRequestHandler<GetStockInventoryReportRequest, Response<GetStockInventoryReportResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService Permission;

    public GetStockInventoryReportRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        Permission = permission;
    }

    public async Task<Response<GetStockInventoryReportResponse>> Handle(GetStockInventoryReportRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The permission check runs before any parameters are built or any query is sent. The
            // ForbiddenException it throws is caught below like any other error, so the caller
            // sees a failure message and not a separate status.
            if (!Permission.UserPermissions.StokRapor) throw new ForbiddenException();

            // Stored procedure parametreleri
            var parameters = new Dictionary<string, object>
            {
                { "Baslangic", string.IsNullOrEmpty(request.StartDate) ? (object?)null : request.StartDate },
                { "Bitis", string.IsNullOrEmpty(request.EndDate) ? (object?)null : request.EndDate },
                { "StokID", request.StockID ?? -1 },
                { "HesaplamaTipi", request.CalculationType },
                { "Satis", request.Sales },
                { "StokIsim", string.IsNullOrEmpty(request.StockName) ? "" : request.StockName },
                { "GrupKodu1IDStok", request.GroupCode1StockID },
                { "GrupKodu2IDStok", request.GroupCode2StockID },
                { "GrupKodu3IDStok", request.GroupCode3StockID },
                { "GrupKodu4IDStok", request.GroupCode4StockID },
                { "GrupKodu5IDStok", request.GroupCode5StockID },
                { "GrupKodu6IDStok", request.GroupCode6StockID },
                { "DepoID", request.WarehouseID ?? "" },
                { "Durumu", request.Status ?? 1 },
                { "SifirDahil", request.IncludeZero },
                { "EksiDahil", request.IncludeNegative }
            };

            // Stored procedure'ü çalıştır
            var dd = await _storedProcedureRepository.ExecuteQueryAsync<StokEnvanterRaporu>(
                "pr_StokEnvanterRaporu", parameters);

            // Only a null result from the repository stops here. A result with an empty Data list
            // goes on and produces an empty page with TotalCount 0 and TotalPages 1.
            if (dd is null) throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // Copies every returned row field by field into the DTO's English-named properties.
            // Nothing is computed or filtered here, so the DTO values are exactly what the
            // procedure returned.
            var EntityList = dd.Data.Select(nextStock => new StockInventoryReportDto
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

            // Pagination
            var pageNumber = request.PageNumber ?? 1;
            var pageSize = request.PageSize ?? 10;
            var totalCount = EntityList.Count;
            // A count of 0 or 1 gives a single page, and larger counts round up. For example, 25
            // rows with page size 10 gives ceil(2.5) = 3 pages.
            var totalPages = totalCount <= 1 ? 1 : (int)Math.Ceiling(totalCount / (double)pageSize);
            // With 25 rows, page 3 of size 10 skips 20 and takes the last 5. A page number past
            // the end gives an empty Data list, not an error.
            var paginatedData = EntityList.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            // PageNumber and PageSize echo the values actually used after the defaults were
            // applied, not the raw request values.
            return Response<GetStockInventoryReportResponse>.SuccessResult(new GetStockInventoryReportResponse
            {
                Data = paginatedData,
                TotalPages = totalPages,
                TotalCount = totalCount,
                PageNumber = pageNumber,
                PageSize = pageSize
            });
        }
        catch (Exception ex)
        {
            // The message is a fixed prefix followed by the exception message, and this path
            // catches everything the try block throws.
            return Response<GetStockInventoryReportResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
