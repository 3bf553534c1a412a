/*
 * Builds a day-end cash report for a date and time window as an ordered list of display rows, plus
 * the same totals as separate response fields. The request's date and time strings are parsed into
 * an inclusive start and end, and every query below filters on that one window. Sections follow a
 * fixed order: cash receipts, bank receipts, card-terminal receipts, cash and bank payments,
 * overall totals and balance, sales invoices, optional per-register and per-account balances, then
 * credit sales. Each section appends rows to one shared list, so the order of the steps is the
 * order the rows appear in.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReport;

/// <summary>
/// MediatR handler for the day-end report request; it keeps no state between calls apart from the
/// injected context.
/// </summary>
public class DayEndReportRequestHandler
    : IRequestHandler<DayEndReportRequest, Response<DayEndReportResponse>>
{
    /// <summary>
    /// Shared by every query in Handle; each query awaits before the next starts, so the context is
    /// never used concurrently.
    /// </summary>
    AppDbContext db;
    public DayEndReportRequestHandler(AppDbContext db)
    {
        this.db = db;
    }

    /// <summary>
    /// TryParseExact tries these patterns against the whole string, so "10.01.2025", "2025-01-10"
    /// and "10/01/2025" all parse, while "10.01.2025 14:00" matches none of them.
    /// </summary>
    private static readonly string[] DateFormats =
        new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    /// <summary>
    /// Returns a failed response only when a date does not parse; otherwise always returns success,
    /// even when every query finds nothing.
    /// </summary>
    public async Task<Response<DayEndReportResponse>> Handle(DayEndReportRequest request, CancellationToken cancellationToken)
    {
        // Every lowercase "z" is replaced with a colon and surrounding whitespace is removed; a
        // null date becomes an empty string, which then fails parsing.
        var rawStart = (request.StartDate?.Replace("z", ":")?.Trim() ?? "");
        var rawEnd = (request.EndDate?.Replace("z", ":")?.Trim() ?? "");
        // Both dates must parse; if either fails, no query runs.
        if (!DateTime.TryParseExact(rawStart, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate)
            || !DateTime.TryParseExact(rawEnd, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<DayEndReportResponse>.Fail("Geçersiz tarih formatı. Örn: 10.01.2025 veya 2025-01-10");
        }

        // Saat parametreleri verildiyse tarihe uygulanıyor
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var st))
            startDate = startDate.Date.Add(st);
        // A time replaces the parsed date's time of day, e.g. 10.01.2025 with "18:30" gives
        // 10.01.2025 18:30. A time that does not parse is ignored and the date stays at midnight.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var et))
            endDate = endDate.Date.Add(et);

        // An end at exactly midnight is widened to the last tick of that day, so "10.01.2025" with
        // no end time includes everything up to 10.01.2025 23:59:59.9999999. An explicit end time
        // of "00:00" is widened the same way.
        var endDateCeil = endDate == endDate.Date ? endDate.Date.AddDays(1).AddTicks(-1) : endDate;

        var rows = new List<DayEndReportRowDto>();

        // --- Başlık ---
        rows.Add(new DayEndReportRowDto { Label = "Tarihi", SubLabel = "Açıklama", RowType = "Header" });

        // --- Nakit Tahsilatlar (HareketTipi=G) ---
        rows.Add(new DayEndReportRowDto { Label = "Nakit Tahsilatlar", RowType = "Section" });
        // Silindi != true keeps rows where Silindi is false or null; movements with no transaction
        // date are left out.
        var cashIncomeList = await db.KasaHareketleri
            .Where(c => c.Silindi != true && c.HareketTipi == 'G' && c.IslemTarihi != null
                        && c.IslemTarihi >= startDate && c.IslemTarihi <= endDateCeil)
            .ToListAsync(cancellationToken);
        // Null amounts count as zero, so an empty list gives a total of 0.
        decimal cashIncomeTotal = cashIncomeList.Sum(c => c.Tutar ?? 0);
        if (request.IncludeDetailRows)
        {
            foreach (var c in cashIncomeList)
            {
                // Runs one lookup per movement to get the register name; with no match the name is
                // null and the label starts with " - ".
                var kasa = await db.Kasalar.Where(k => k.KasaID == c.KasaID).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                rows.Add(new DayEndReportRowDto
                {
                    SubLabel = $"{kasa} - {c.Aciklama}",
                    Income = c.Tutar,
                    RowType = "CashIncome"
                });
            }
        }
        // The total row is added whether or not detail rows were requested.
        rows.Add(new DayEndReportRowDto { SubLabel = "Nakit Tahsilatlar Toplam", Income = cashIncomeTotal, RowType = "Total" });

        // --- Banka Girişleri (GC=G, IslemTipi null veya Pos değil) ---
        rows.Add(new DayEndReportRowDto { SubLabel = "Banka Girişleri", RowType = "Section" });
        // Movements with a null type are counted here explicitly, and "Pos" movements go to the
        // card-terminal section instead.
        var bankIncomeTotal = await db.BankaHareketleri
            .Where(b => b.Silindi != true && b.GC == "G" && (b.IslemTipi == null || b.IslemTipi != "Pos")
                        && b.IslemTarihi != null && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil)
            .SumAsync(b => b.Tutar ?? 0, cancellationToken);
        rows.Add(new DayEndReportRowDto { SubLabel = "Banka Girişleri", Income = bankIncomeTotal, RowType = "BankIncome" });

        // --- Pos İşlemleri (IslemTipi=Pos, GC=G) ---
        rows.Add(new DayEndReportRowDto { SubLabel = "Pos İşlemleri", RowType = "Section" });
        // Card-terminal receipts are summed per account in the database, so each account gives one
        // row rather than one row per movement.
        var posGrouped = await db.BankaHareketleri
            .Where(b => b.Silindi != true && b.IslemTipi == "Pos" && b.GC == "G"
                        && b.IslemTarihi != null && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil)
            .GroupBy(b => b.HesapID)
            .Select(g => new { HesapID = g.Key, Toplam = g.Sum(x => x.Tutar ?? 0) })
            .ToListAsync(cancellationToken);
        // Summed from the grouped totals, so it equals the sum of the per-account rows.
        decimal posTotal = posGrouped.Sum(x => x.Toplam);
        foreach (var p in posGrouped)
        {
            // Uses the account code, or the account name when the code is null; if no account
            // matches, the row label is empty.
            var hesapAdi = await db.BankaHesaplar
                .Where(h => h.ID == p.HesapID)
                .Select(h => h.HesapKodu ?? h.HesapAdi)
                .FirstOrDefaultAsync(cancellationToken);
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = hesapAdi ?? "",
                Income = p.Toplam,
                RowType = "Pos"
            });
        }
        // Receipts total, e.g. cash 500 + bank 200 + card terminal 300 = 1000.
        rows.Add(new DayEndReportRowDto { SubLabel = "TAHSİLAT TOPLAMLARI", Income = cashIncomeTotal + bankIncomeTotal + posTotal, RowType = "Total" });

        // Boş satırlar
        rows.Add(new DayEndReportRowDto());
        rows.Add(new DayEndReportRowDto());

        // --- Nakit Tediyeler (HareketTipi=C) ---
        rows.Add(new DayEndReportRowDto { SubLabel = "Nakit Tediyeler", RowType = "Section" });
        // Same filter as cash receipts except the movement type is 'C'.
        var cashExpenseList = await db.KasaHareketleri
            .Where(c => c.Silindi != true && c.HareketTipi == 'C' && c.IslemTarihi != null
                        && c.IslemTarihi >= startDate && c.IslemTarihi <= endDateCeil)
            .ToListAsync(cancellationToken);
        decimal cashExpenseTotal = cashExpenseList.Sum(c => c.Tutar ?? 0);
        if (request.IncludeDetailRows)
        {
            foreach (var c in cashExpenseList)
            {
                var kasa = await db.Kasalar.Where(k => k.KasaID == c.KasaID).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                rows.Add(new DayEndReportRowDto
                {
                    SubLabel = $"{kasa} - {c.Aciklama}",
                    Expense = c.Tutar,
                    RowType = "CashExpense"
                });
            }
        }
        rows.Add(new DayEndReportRowDto { SubLabel = "Nakit Tediye Toplam", Expense = cashExpenseTotal, RowType = "Total" });

        // --- Banka Çıkışları (GC=C) ---
        rows.Add(new DayEndReportRowDto { SubLabel = "Banka Çıkışları", RowType = "Section" });
        // Every outgoing bank movement counts here, whatever its type, including "Pos".
        var bankExpenseTotal = await db.BankaHareketleri
            .Where(b => b.Silindi != true && b.GC == "C"
                        && b.IslemTarihi != null && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil)
            .SumAsync(b => b.Tutar ?? 0, cancellationToken);
        rows.Add(new DayEndReportRowDto { SubLabel = "Banka Çıkışları", Expense = bankExpenseTotal, RowType = "BankExpense" });

        // Card-terminal movements have no payment counterpart in this sum; payments are cash plus
        // bank only.
        rows.Add(new DayEndReportRowDto { SubLabel = "TEDİYE TOPLAMLARI", Expense = cashExpenseTotal + bankExpenseTotal, RowType = "Total" });

        // Boş satırlar
        rows.Add(new DayEndReportRowDto());

        // --- GENEL TOPLAM & BAKİYE ---
        rows.Add(new DayEndReportRowDto
        {
            SubLabel = "GENEL TOPLAM",
            Income = cashIncomeTotal + bankIncomeTotal + posTotal,
            Expense = cashExpenseTotal + bankExpenseTotal,
            RowType = "Total"
        });
        // Overall balance is receipts minus payments, e.g. 1000 − 400 = 600; it can be negative.
        rows.Add(new DayEndReportRowDto
        {
            SubLabel = "BAKİYE",
            Income = (cashIncomeTotal + bankIncomeTotal + posTotal) - (cashExpenseTotal + bankExpenseTotal),
            RowType = "Balance"
        });
        // Only cash movements count here, e.g. cash 500 in and 150 out gives 350.
        rows.Add(new DayEndReportRowDto
        {
            SubLabel = "KASA(LAR) BAKİYESİ",
            Income = cashIncomeTotal - cashExpenseTotal,
            RowType = "CashBalance"
        });

        // Boş satır
        rows.Add(new DayEndReportRowDto());

        // --- Yurtiçi Satış Faturası ---
        var invoiceQueryable = db.Fatura
            .Where(f => (f.Silindi == 0 || f.Silindi == null)
                        && f.FaturaTuru == "SF" && f.FaturasiIptal != true
                        && f.KayitTarihi >= startDate && f.KayitTarihi <= endDateCeil);
        // When set, only invoices whose Aciklama3 is empty, null or "Fatura" are summed.
        if (request.ExcludeCashReceipts)
        {
            invoiceQueryable = invoiceQueryable
                .Where(f => f.Aciklama3 == "" || f.Aciklama3 == "Fatura" || f.Aciklama3 == null);
        }
        // Invoices without a total count as zero. This sum is not added to the receipts or the
        // balance above.
        decimal domesticSalesInvoiceTotal = await invoiceQueryable.SumAsync(f => f.GenelToplam ?? 0, cancellationToken);
        rows.Add(new DayEndReportRowDto
        {
            SubLabel = "Yurtiçi Satış Faturası",
            Income = domesticSalesInvoiceTotal,
            RowType = "DomesticSales"
        });

        // Both lists stay empty unless balances are requested, and they are returned either way.
        List<DayEndReportKasaBalanceDto> kasaBalances = new();
        List<DayEndReportBankBalanceDto> bankBalances = new();

        if (request.IncludeCashAndBankBalances)
        {
            rows.Add(new DayEndReportRowDto { }); // boş satır

            // --- Kasa bakiyeleri ---
            rows.Add(new DayEndReportRowDto { SubLabel = "Kasa Toplamları", RowType = "Section" });
            // This ID query does not filter on Silindi, so a register whose only movements in the
            // window are deleted still gets a row, with balance 0.
            var kasaIds = await db.KasaHareketleri
                .Where(k => k.IslemTarihi >= startDate && k.IslemTarihi <= endDateCeil)
                .Select(k => k.KasaID)
                .Distinct()
                .ToListAsync(cancellationToken);
            // Movements with no register ID are skipped.
            foreach (var kid in kasaIds.Where(id => id.HasValue))
            {
                // Each register costs two separate sum queries plus a name lookup.
                var girisToplam = await db.KasaHareketleri
                    .Where(k => k.KasaID == kid && k.Silindi != true && k.HareketTipi == 'G'
                                && k.IslemTarihi >= startDate && k.IslemTarihi <= endDateCeil)
                    .SumAsync(k => k.Tutar ?? 0, cancellationToken);
                var cikisToplam = await db.KasaHareketleri
                    .Where(k => k.KasaID == kid && k.Silindi != true && k.HareketTipi == 'C'
                                && k.IslemTarihi >= startDate && k.IslemTarihi <= endDateCeil)
                    .SumAsync(k => k.Tutar ?? 0, cancellationToken);
                // Net movement within the window only, not a running balance from earlier dates.
                var bakiye = girisToplam - cikisToplam;
                var kasaAdi = await db.Kasalar.Where(k => k.KasaID == kid).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                kasaBalances.Add(new DayEndReportKasaBalanceDto { KasaIsim = kasaAdi, Balance = bakiye });
                rows.Add(new DayEndReportRowDto
                {
                    SubLabel = kasaAdi ?? "",
                    Income = bakiye,
                    RowType = "KasaBalance"
                });
            }

            rows.Add(new DayEndReportRowDto { }); // boş satır

            // --- Banka bakiyeleri ---
            rows.Add(new DayEndReportRowDto { SubLabel = "Banka Toplamları", RowType = "Section" });
            // One grouped query gives each account's incoming (G) and outgoing (C) sums; movements
            // of every type, card-terminal ones included, are counted.
            var bankGrouped = await db.BankaHareketleri
                .Where(b => b.Silindi != true && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil)
                .GroupBy(b => b.HesapID)
                .Select(g => new
                {
                    HesapID = g.Key,
                    G = g.Where(x => x.GC == "G").Sum(x => x.Tutar ?? 0),
                    C = g.Where(x => x.GC == "C").Sum(x => x.Tutar ?? 0)
                })
                .ToListAsync(cancellationToken);
            // The group for movements with no account ID is dropped.
            foreach (var b in bankGrouped.Where(x => x.HesapID.HasValue))
            {
                var hesapAdi = await db.BankaHesaplar
                    .Where(h => h.ID == b.HesapID)
                    .Select(h => h.HesapKodu ?? h.HesapAdi)
                    .FirstOrDefaultAsync(cancellationToken);
                // For example, G 1200 and C 450 give 750.
                var bakiye = b.G - b.C;
                bankBalances.Add(new DayEndReportBankBalanceDto { Hesap = hesapAdi, Bakiye = bakiye });
                rows.Add(new DayEndReportRowDto
                {
                    SubLabel = hesapAdi ?? "",
                    Income = bakiye,
                    RowType = "BankBalance"
                });
            }
        }

        rows.Add(new DayEndReportRowDto { }); // boş satır

        // --- Veresiye Satışlar ---
        rows.Add(new DayEndReportRowDto { SubLabel = "Veresiye Satışlar", RowType = "Section" });
        // Joins each "Veresiye" payment line to its ticket header by ticket number and filters on
        // the header's edit date; there is one item per payment line, not one total per customer.
        var creditSales = await (from c in db.RestaurantAdisyonKasa
                                 join z in db.RestaurantAdisyonUst on c.AdisyonNo equals z.AdisyonNo
                                 where c.Tur == "Veresiye"
                                       && z.DuzenlemeTarihi >= startDate && z.DuzenlemeTarihi <= endDateCeil
                                 select new DayEndReportCreditSaleDto
                                 {
                                     CariIsim = z.CariIsim,
                                     Tutar = c.Tutar ?? 0
                                 })
            .ToListAsync(cancellationToken);
        // Rows are added only for entries with a customer name, but the CreditSales list returned
        // below keeps the unnamed entries as well.
        foreach (var cs in creditSales.Where(c => !string.IsNullOrWhiteSpace(c.CariIsim)))
        {
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = cs.CariIsim,
                Income = cs.Tutar,
                RowType = "CreditSale"
            });
        }

        // The totals are sent both inside the rows and as separate fields, so callers can read
        // either.
        return Response<DayEndReportResponse>.SuccessResult(new DayEndReportResponse
        {
            Rows = rows,
            CashIncomeTotal = cashIncomeTotal,
            BankIncomeTotal = bankIncomeTotal,
            PosTotal = posTotal,
            CashExpenseTotal = cashExpenseTotal,
            BankExpenseTotal = bankExpenseTotal,
            DomesticSalesInvoiceTotal = domesticSalesInvoiceTotal,
            KasaBalances = kasaBalances,
            BankBalances = bankBalances,
            CreditSales = creditSales
        });
    }
}
