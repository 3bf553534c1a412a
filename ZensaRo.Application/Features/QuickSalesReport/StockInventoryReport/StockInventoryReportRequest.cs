/*
 * Stok envanter raporu: the rows of pr_StokEnvanterRaporu for the range (all stocks, active, zero
 * and negative balances left out, as on the dashboard), and the same rows as JSON text (RawContent).
 */
using System.Text.Json;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.QuickSalesReport.StockInventoryReport;

/// <summary>
/// CalculationType is passed to the procedure unchanged as HesaplamaTipi; no other value is checked
/// here.
/// </summary>
public class StockInventoryReportRequest : IRequest<Response<StockInventoryReportResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    /// <summary>Hesaplama tipi of the procedure (default SonAlis).</summary>
    public string CalculationType { get; set; } = "SonAlis";
}

/// <summary>
/// RawContent stays "[]" unless Handle succeeds, in which case it is the serialized Items.
/// </summary>
public class StockInventoryReportResponse
{
    public List<StokEnvanterRaporu> Items { get; set; } = new();
    public string RawContent { get; set; } = "[]";
}

public class StockInventoryReportRequestValidator : DateTimeRangeValidator<StockInventoryReportRequest> { }

public class StockInventoryReportRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    : IRequestHandler<StockInventoryReportRequest, Response<StockInventoryReportResponse>>
{
    public async Task<Response<StockInventoryReportResponse>> Handle(StockInventoryReportRequest request, CancellationToken cancellationToken)
    {
        // An unparsable range fails with MovementQuery.InvalidDate and the procedure is not
        // called.
        if (!MovementQuery.TryParseRange(request, out var start, out var end))
            return Response<StockInventoryReportResponse>.Fail(MovementQuery.InvalidDate);
        // Only the parsed start and end (with their times) and CalculationType vary per call.
        // Every other parameter, including Durumu 1, SifirDahil false and EksiDahil false, is
        // fixed here, so callers cannot change them.
        var result = await storedProcedureRepository.ExecuteQueryAsync<StokEnvanterRaporu>("pr_StokEnvanterRaporu", new Dictionary<string, object?>
        {
            { "Baslangic", start }, { "Bitis", end }, { "StokID", -1 }, { "HesaplamaTipi", request.CalculationType }, { "Satis", "A" },
            { "StokIsim", "" }, { "GrupKodu1IDStok", null }, { "GrupKodu2IDStok", null }, { "GrupKodu3IDStok", null },
            { "GrupKodu4IDStok", null }, { "GrupKodu5IDStok", null }, { "GrupKodu6IDStok", null },
            { "DepoID", "" }, { "Durumu", 1 }, { "SifirDahil", false }, { "EksiDahil", false }
        });
        // A null result or a failed one both become Fail, with the repository's message or a fixed
        // text when there is none.
        if (result is null || !result.IsSuccess)
            return Response<StockInventoryReportResponse>.Fail(result?.ErrorMessage ?? "pr_StokEnvanterRaporu failed.");
        // The rows are materialized once, so Items and RawContent hold the same rows.
        // Serialization uses default JsonSerializer options, which keep the property names as
        // declared.
        var items = result.Data.ToList();
        return Response<StockInventoryReportResponse>.SuccessResult(new StockInventoryReportResponse { Items = items, RawContent = JsonSerializer.Serialize(items) });
    }
}
