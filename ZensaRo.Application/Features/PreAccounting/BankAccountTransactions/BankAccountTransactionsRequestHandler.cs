/*
 * Lists one bank account's transactions, newest first, skipping rows marked deleted. A date filter
 * is added only when both dates are given and both parse. Otherwise the full history of the
 * account is returned. Each row is projected straight into the response DTO inside the query; its
 * balance is the account's balance after it: the account's movements up to it (by date, then id),
 * G added and C taken off.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Bank;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountTransactions
{
    public class BankAccountTransactionsRequestHandler : IRequestHandler<BankAccountTransactionsRequest, Response<BankAccountTransactionsResponse>>
    {
        private readonly AppDbContext _db;

        public BankAccountTransactionsRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<BankAccountTransactionsResponse>> Handle(BankAccountTransactionsRequest request, CancellationToken cancellationToken)
        {
            // The test Silindi != true keeps rows whose flag is false or null.
            var query = _db.BankaHareketleri
                .Where(c => c.HesapID == request.AccountId && c.Silindi != true);

            // If either date is missing or fails to parse, the filter is skipped silently instead
            // of rejecting the request.
            if (!string.IsNullOrWhiteSpace(request.StartDate) && !string.IsNullOrWhiteSpace(request.EndDate))
            {
                // Turns a time written as "10z30" into "10:30" so DateTime.TryParse can read it.
                var startDateStr = request.StartDate.Replace("z", ":");
                var endDateStr = request.EndDate.Replace("z", ":");
                if (DateTime.TryParse(startDateStr, out var startDate) && DateTime.TryParse(endDateStr, out var endDate))
                {
                    // Both bounds are inclusive.
                    query = query.Where(c => c.IslemTarihi >= startDate && c.IslemTarihi <= endDate);
                }
            }

            var data = await query
                .OrderByDescending(c => c.IslemTarihi)
                .Select(c => new BankAccountTransactionItemDto
                {
                    TransactionDate = c.IslemTarihi,
                    DocumentNo = c.BelgeNo,
                    TransactionType = c.IslemTipi,
                    DebitCredit = c.GC,
                    Amount = c.Tutar,
                    Balance = _db.BankaHareketleri
                        .Where(b => b.HesapID == c.HesapID && b.Silindi != true && (b.IslemTarihi < c.IslemTarihi || (b.IslemTarihi == c.IslemTarihi && b.ID <= c.ID)))
                        .Sum(b => b.GC == "G" ? b.Tutar : b.GC == "C" ? -b.Tutar : 0),
                    Description = c.Aciklama,
                    RecordDate = c.KayitTarihi,
                    ReportCode = ""
                })
                .ToListAsync(cancellationToken);

            return Response<BankAccountTransactionsResponse>.SuccessResult(new BankAccountTransactionsResponse
            {
                Data = data
            });
        }
    }
}
