/*
 * Builds the cash summary from two databases. Balances come from Cashes in bsz, joined to types
 * and accounts and summed per type name. Movement totals come from KasaHareketleris in bta,
 * filtered by date, register, user and payment type, then summed per payment label. Handle parses
 * the register and user ID strings once and reuses both lists in both queries. TryParseTime is a
 * separate helper that reads a time-of-day string using invariant formats.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Persistence; // AppDbContext & FlapDbContext
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

/// <summary>
/// One output row of movement totals: a payment label and an amount. It is used both for the raw
/// rows read from the database and for the grouped totals.
/// </summary>
public class CashTransaction
{
    public string Turu { get; set; }
    public decimal Tutar { get; set; }
}

namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary
{
    public class CashRegisterSummaryRequestHandler
        : IRequestHandler<CashRegisterSummaryRequest,
                          Response<CashRegisterSummaryResponse>>
    {
        private readonly AppDbContext bsz;      // Cash / Türü / Hesap
        private readonly FlapDbContext bta;      // KasaHareketleri
        public CashRegisterSummaryRequestHandler(AppDbContext db,
                                                 FlapDbContext flapDb)
        {
            bsz = db;
            bta = flapDb;
        }

        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
        private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm" };

        public async Task<Response<CashRegisterSummaryResponse>> Handle(CashRegisterSummaryRequest request, CancellationToken cancellationToken)
        {
            #region 1) Gelen id’leri böl
            // Blank entries and entries that are not integers are dropped, the rest are trimmed
            // and deduplicated, and a null list becomes empty. For example, [" 3", "x", "3", ""]
            // becomes [3].
            List<int> kasaIds = request.KasaIds?
                                .Where(x => !string.IsNullOrWhiteSpace(x))
                                .Select(x => x.Trim())
                                .Select(s => int.TryParse(s, out var n) ? n : (int?)null)
                                .Where(id => id.HasValue)
                                .Select(id => id.Value)
                                .Distinct()
                                .ToList()
                                ?? new List<int>();
            // Same parsing as kasaIds, but the values stay int? so Contains can match the nullable
            // KullaniciID columns directly.
            List<int?> kullaniciIdler = request.KullaniciIds?
                                .Where(x => !string.IsNullOrWhiteSpace(x))
                                .Select(x => x.Trim())
                                .Select(s => int.TryParse(s, out var n) ? n : (int?)null)
                                .Where(id => id.HasValue)
                                .Distinct()
                                .ToList()
                                ?? new List<int?>();
            #endregion

            #region 2) Cash tablosu
            // The inner join on Turus drops cashes that have no type. The left join keeps cashes
            // that have no account, with h set to null.
            var cashBase = from c in bsz.Cashes
                           join t in bsz.Turus on c.TuruID equals t.ID
                           join h in bsz.Hesabs on c.HesapID equals h.ID into h0
                           from h in h0.DefaultIfEmpty()
                           select new { c, t, h };

            // Either filter can admit a row, because the conditions are joined with OR. With no
            // IDs given, every cash is included.
            if (kasaIds.Count > 0 || kullaniciIdler.Count > 0)
                cashBase = cashBase.Where(x =>
                                     (kasaIds.Count > 0 && kasaIds.Contains(x.c.ID))
                                 || (kullaniciIdler.Count > 0 && kullaniciIdler.Contains(x.c.KullaniciID)));

            // Accounts whose Turu is "Alacak" add their Bakiye and all others subtract it. For
            // example, 100 Alacak plus 40 of another kind under the same type name gives 60. Rows
            // are ordered by type name.
            var bakiyeRaw = cashBase
                .GroupBy(x => new { x.t.Ad })
                .Select(g => new
                {
                    KasaAdi = g.Key.Ad,
                    Bakiye = g.Sum(x => x.h != null && x.h.Turu == "Alacak" ? x.h.Bakiye : -x.h.Bakiye)
                })
                .OrderBy(r => r.KasaAdi)
                .ToList();
            #endregion



            #region 3) KasaHareketleri
            var start = request.BaslangicTarihi;
            // The end bound is exclusive, so adding one millisecond keeps records stamped exactly
            // at BitisTarihi. Only positive amounts are counted.
            var endCeil = request.BitisTarihi.AddMilliseconds(1.0);
            var kasaBase = bta.KasaHareketleris
                .Where(k => k.KayitTarihi >= start && k.KayitTarihi < endCeil && k.Tutar > 0);

            // Unlike the balance query, the register and user filters here are applied one after
            // the other, so a row must pass both.
            if (kasaIds.Count > 0)
                kasaBase = kasaBase.Where(k => k.KasaID.HasValue && kasaIds.Contains(k.KasaID.Value));

            if (kullaniciIdler.Count > 0)
                kasaBase = kasaBase.Where(k => k.KullaniciID != null && kullaniciIdler.Contains(k.KullaniciID));

            #region 3.0) ÖDEME TİPİ – CÜZDAN FİLTRESİ
            // Wallet rows match on their wallet type and other rows match on their movement type.
            // Rows with a null movement type are dropped. The two sets are disjoint, so Concat
            // adds no duplicates.
            if (request.OdemeTipiCuzdan?.Any() == true)
            {
                var selected = request.OdemeTipiCuzdan
                                      .Select(x => x.Trim())
                                      .ToList();

                // Cüzdan ise GercekCuzdanTipi
                var wSet = kasaBase.Where(k => k.GercekHareketTipi == "Cüzdan" &&
                                               selected.Contains(k.GercekCuzdanTipi));

                // Diğer ödeme tipi varsa GercekHareketTipi
                var pSet = kasaBase.Where(k => k.GercekHareketTipi != "Cüzdan" &&
                                               k.GercekHareketTipi != null &&
                                               selected.Contains(k.GercekHareketTipi));

                kasaBase = wSet.Concat(pSet);
            }
            #endregion

            // Each label falls back to HareketTipi when the more specific type is null. Grouping
            // runs in memory and ignores case, so "abc" and "ABC" merge under the first row's
            // spelling. Totals are sorted from largest to smallest.
            var hareketRaw = (await kasaBase
                .Select(k => new CashTransaction
                {
                    Turu = k.GercekHareketTipi == "Cüzdan" ? k.GercekCuzdanTipi ?? k.HareketTipi : k.GercekHareketTipi ?? k.HareketTipi,
                    Tutar = k.Tutar.GetValueOrDefault()
                })
                .ToListAsync(cancellationToken))
                .GroupBy(r => r.Turu, StringComparer.OrdinalIgnoreCase)
                .Select(g => new CashTransaction
                {
                    Turu = g.First().Turu,
                    Tutar = g.Sum(x => x.Tutar)
                })
                .OrderByDescending(h => h.Tutar)
                .ToList();
            #endregion

            return new Response<CashRegisterSummaryResponse>(
                 new CashRegisterSummaryResponse
                 {
                     Bakiyeler = bakiyeRaw,
                     Hareketler = hareketRaw
                 });
        }
        /// <summary>
        /// Tries TimeSpan parsing first. If that fails, it matches the string exactly against
        /// TimeFormats and keeps only the time of day. On failure it returns false.
        /// </summary>
        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            // TimeSpan biçimleri
            if (TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
                return true;

            // Saat biçimleri (HH:mm)
            if (DateTime.TryParseExact(
                    time, TimeFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out var dt))
            {
                ts = dt.TimeOfDay;
                return true;
            }
            return false;
        }
    }
}
