/*
 * Fatura kârlılık (KDV'li, satır detayı): the lines (StokHareketleri) of the sales invoices (Fatura,
 * FaturaTipi 'H', FaturaTuru 'SF', not cancelled) dated in the range. The sales amount is the line
 * amount with VAT and discount (KdvliIndirimliTutar); the purchase amount is the quantity
 * times the latest first purchase price (StokFiyatlar, Tip 'A', Sira 1) plus the purchase VAT
 * (KdvAlis). Profit is their difference, ProfitPercent the profit over the purchase amount.
 */
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVatDetail;

public class InvoiceProfitabilityWithVatDetailRequest : IRequest<Response<InvoiceProfitabilityWithVatDetailResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class InvoiceProfitabilityWithVatDetailResponse
{
    public List<InvoiceProfitabilityLineDto> Data { get; set; } = new();
}

public class InvoiceProfitabilityLineDto
{
    public int? InvoiceId { get; set; }
    public string? DocumentNo { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public int? CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public int? StockId { get; set; }
    public string? StockName { get; set; }
    public decimal? Quantity { get; set; }
    public decimal PurchaseAmount { get; set; }
    public decimal SalesAmount { get; set; }
    public decimal Profit { get; set; }
    public decimal ProfitPercent { get; set; }

    /// <summary>Profit is sales minus purchase; its percent is taken over the purchase amount (0 when there is none), rounded to two places.</summary>
    public static (decimal Profit, decimal Percent) Calculate(decimal purchase, decimal sales)
        => (sales - purchase, purchase > 0 ? Math.Round((sales - purchase) * 100m / purchase, 2) : 0m);
}

public class InvoiceProfitabilityWithVatDetailRequestValidator : DateTimeRangeValidator<InvoiceProfitabilityWithVatDetailRequest> { }

public class InvoiceProfitabilityWithVatDetailRequestHandler(AppDbContext db)
    : IRequestHandler<InvoiceProfitabilityWithVatDetailRequest, Response<InvoiceProfitabilityWithVatDetailResponse>>
{
    public async Task<Response<InvoiceProfitabilityWithVatDetailResponse>> Handle(InvoiceProfitabilityWithVatDetailRequest request, CancellationToken cancellationToken)
    {
        if (!MovementQuery.TryParseRange(request, out var start, out var end))
            return Response<InvoiceProfitabilityWithVatDetailResponse>.Fail(MovementQuery.InvalidDate);
        var rows = await (
            from c in db.StokHareketleri
            join f in db.Fatura on c.UstID equals f.FaturaID
            join s in db.vw_Stoklar on c.StokID equals s.StokID into ss
            from s in ss.DefaultIfEmpty()
            where c.Silindi != true && (f.Silindi == null || f.Silindi == 0) && f.FaturasiIptal != true
                  && f.FaturaTipi == "H" && f.FaturaTuru == "SF"
                  && f.FaturaTarihi != null && f.FaturaTarihi >= start.Date && f.FaturaTarihi <= end
            orderby f.FaturaTarihi, f.FaturaID
            select new
            {
                f.FaturaID, f.FaturaNo, f.FaturaTarihi, f.CariID, f.CariIsim, c.StokID, c.StokIsim, c.Miktar, c.KdvliIndirimliTutar,
                KdvAlis = s == null ? null : s.KdvAlis,
                AlisFiyat = db.StokFiyatlar.Where(p => p.StokID == c.StokID && p.Tip == "A" && p.Sira == 1)
                    .OrderByDescending(p => p.StokFiyatID).Select(p => p.Fiyat).FirstOrDefault()
            }).ToListAsync(cancellationToken);
        var data = rows.Select(r =>
        {
            var purchase = Math.Round((r.Miktar ?? 0) * (r.AlisFiyat ?? 0) * (1 + (r.KdvAlis ?? 0) / 100m), 2);
            var sales = r.KdvliIndirimliTutar ?? 0;
            var (profit, percent) = InvoiceProfitabilityLineDto.Calculate(purchase, sales);
            return new InvoiceProfitabilityLineDto
            {
                InvoiceId = r.FaturaID, DocumentNo = r.FaturaNo, InvoiceDate = r.FaturaTarihi, CustomerId = r.CariID, CustomerName = r.CariIsim,
                StockId = r.StokID, StockName = r.StokIsim, Quantity = r.Miktar,
                PurchaseAmount = purchase, SalesAmount = sales, Profit = profit, ProfitPercent = percent
            };
        }).ToList();
        return Response<InvoiceProfitabilityWithVatDetailResponse>.SuccessResult(new InvoiceProfitabilityWithVatDetailResponse { Data = data });
    }
}
