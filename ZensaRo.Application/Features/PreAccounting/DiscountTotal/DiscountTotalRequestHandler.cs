/*
 * Answers the discount query through MediatR by parsing both date strings, reading matching
 * invoices from the database context and mapping each to a day-end row wrapped in a success
 * response. If either date cannot be parsed, a failure is returned before any query runs.
 */
using ZensaRo.Application.Features.PreAccounting.DiscountTotal;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using ZensaRo.Domain.Entities.Invoice;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.DiscountTotal
{
    public class DiscountTotalRequestHandler : IRequestHandler<DiscountTotalRequest, Response<DiscountTotalResponse>>
    {
        private readonly AppDbContext db;

        public DiscountTotalRequestHandler(AppDbContext db)
        {
            this.db = db;
        }

        public async Task<Response<DiscountTotalResponse>> Handle(DiscountTotalRequest request, CancellationToken cancellationToken)
        {
            // Each lowercase z becomes a colon before parsing, so a time part written as 10z30
            // parses as 10:30. Replace is case-sensitive, so an uppercase Z is left unchanged.
            var startDateStr = request.StartDate.Replace("z", ":");
            var endDateStr = request.EndDate.Replace("z", ":");

            // DateTime Dönüşüm
            if (!DateTime.TryParse(startDateStr, out DateTime startDate) ||
                !DateTime.TryParse(endDateStr, out DateTime endDate))
            {
                return Response<DiscountTotalResponse>.Fail("Invalid date format.");
            }

            // An end date given without a time runs to the next midnight, so the whole end day is
            // taken in.
            if (endDateStr.Trim().IndexOfAny(new[] { ' ', 'T' }) < 0)
                endDate = endDate.Date.AddDays(1);

            // The start bound is inclusive and the end bound exclusive, so an invoice recorded
            // exactly at the start is kept and one at the end is left out. A Silindi of 0 or null
            // counts as not deleted. A null AltIskonto fails the comparison and is excluded.
            var invoices = await db.Fatura
                .Where(c =>
                    c.KayitTarihi >= startDate &&
                    c.KayitTarihi < endDate &&
                    (c.Silindi == 0 || c.Silindi == null) &&
                    c.AltIskonto > (decimal?)0)  
                .Select(c => new DayEndItemDto
                {
                    CaseName = "",
                    MovementType = "",
                    TransactionDate = c.KayitTarihi,
                    DocumentNo = c.FaturaNo,
                    Description = c.Aciklama1,
                    Amount = c.AltIskonto //Toplam iskonto miktarı
                })
                .ToListAsync(cancellationToken);

            return Response<DiscountTotalResponse>.SuccessResult(new DiscountTotalResponse
            {
                Data = invoices
            });
        }
    }
}
