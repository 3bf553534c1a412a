/*
 * Fatura detayı: the lines (StokHareketleri joined to Fatura by UstID) of the invoices whose
 * number is the given document number.
 */
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.PreAccounting.InvoiceDetail;

/// <summary>
/// DocumentNo is matched by equality against FaturaNo after trimming, so it is not a prefix or
/// partial search.
/// </summary>
public class InvoiceDetailRequest : IRequest<Response<InvoiceDetailResponse>>
{
    public string DocumentNo { get; set; } = string.Empty;
}

public class InvoiceDetailResponse
{
    public List<InvoiceDetailItemDto> Data { get; set; } = new();
}

public class InvoiceDetailItemDto
{
    public int? InvoiceId { get; set; }
    public string? InvoiceNo { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public string? CustomerName { get; set; }
    public int? StockId { get; set; }
    public string? StockName { get; set; }
    public decimal? Quantity { get; set; }
    public string? Unit { get; set; }
    public decimal? Price { get; set; }
    public decimal? Amount { get; set; }
}

public class InvoiceDetailRequestValidator : AbstractValidator<InvoiceDetailRequest>
{
    public InvoiceDetailRequestValidator()
    {
        // NotEmpty also rejects whitespace-only text, so the trimmed number the handler uses
        // cannot be empty once validation has passed.
        RuleFor(x => x.DocumentNo).NotEmpty().WithMessage("DocumentNo is required.");
    }
}

public class InvoiceDetailRequestHandler(AppDbContext db) : IRequestHandler<InvoiceDetailRequest, Response<InvoiceDetailResponse>>
{
    public async Task<Response<InvoiceDetailResponse>> Handle(InvoiceDetailRequest request, CancellationToken cancellationToken)
    {
        // Trimming lets " F001 " find invoice F001. Surrounding spaces stored in FaturaNo itself
        // are not trimmed, so such rows would not match.
        var documentNo = request.DocumentNo.Trim();
        // The inner join drops lines whose UstID matches no FaturaID. Silindi != true keeps lines
        // marked false or null. Only the line's flag is tested. Every invoice carrying the same
        // number contributes its lines, grouped by FaturaID order, and the order of lines within
        // one invoice is left open.
        var data = await db.StokHareketleri
            .Join(db.Fatura, c => c.UstID, f => f.FaturaID, (c, f) => new { c, f })
            .Where(x => x.c.Silindi != true && x.f.FaturaNo == documentNo)
            .OrderBy(x => x.f.FaturaID)
            .Select(x => new InvoiceDetailItemDto
            {
                InvoiceId = x.f.FaturaID,
                InvoiceNo = x.f.FaturaNo,
                InvoiceDate = x.f.FaturaTarihi,
                CustomerName = x.f.CariIsim,
                StockId = x.c.StokID,
                StockName = x.c.StokIsim,
                Quantity = x.c.Miktar,
                Unit = x.c.Birim,
                Price = x.c.Fiyat,
                Amount = x.c.Tutar
            })
            .ToListAsync(cancellationToken);
        // No matching invoice still gives a success result, with an empty Data list.
        return Response<InvoiceDetailResponse>.SuccessResult(new InvoiceDetailResponse { Data = data });
    }
}
