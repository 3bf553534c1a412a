/*
 * Builds the rows of a day-end cash report for one date range, optionally narrowed to the staff
 * who recorded each entry. Request dates are parsed first and user IDs are turned into user names.
 * Each ledger table is then queried in turn for its section, and every query uses the same range
 * and the same OR-of-names filter. The section totals are kept in local variables so that the
 * later total, balance and response fields can reuse them. The rows are appended in display order,
 * then returned together with the totals and the optional balance and credit sale lists.
 */
using ZensaRo.Application.Features.RestaurantReport.DayEndReport;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Persistence;
using LinqKit;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReportByUser
{
    /// <summary>
    /// Gün sonu raporu - Kullanıcı bazlı.
    /// </summary>
    public class DayEndReportByUserRequestHandler : IRequestHandler<DayEndReportByUserRequest, Response<DayEndReportResponse>>
    {
        /// <summary>
        /// Holds the till, bank, invoice and restaurant tables that every section queries.
        /// </summary>
        private readonly AppDbContext _db;
        /// <summary>
        /// Used only to turn the requested user IDs into user names.
        /// </summary>
        private readonly FlapDbContext _flapDb;

        public DayEndReportByUserRequestHandler(AppDbContext db, FlapDbContext flapDb)
        {
            _db = db;
            _flapDb = flapDb;
        }

        /// <summary>
        /// Accepted date layouts, tried in order by TryParseExact: "10.01.2025" matches the first
        /// and "2025-01-10" matches the fifth. No layout carries a time; times come from StartTime
        /// and EndTime.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"
        };

        /// <summary>
        /// Every query is awaited before the next one starts, because all of them share one
        /// AppDbContext instance and EF Core does not allow concurrent operations on a single
        /// context. The row list is filled strictly in display order, and each total is computed
        /// before any row that adds it up.
        /// </summary>
        public async Task<Response<DayEndReportResponse>> Handle(DayEndReportByUserRequest request, CancellationToken cancellationToken)
        {
            // A null date becomes blank and then fails to parse below. Every lowercase z is
            // replaced by a colon before trimming.
            var startStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";
            // Both dates must parse. Otherwise a failure response is returned and no database
            // query runs.
            if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate)
                || !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
                return Response<DayEndReportResponse>.Fail("Geçersiz tarih formatı. Örn: 10.01.2025 veya 2025-01-10");

            // A valid time replaces midnight on the start day, so StartDate "10.01.2025" with
            // StartTime "08:30" gives 10.01.2025 08:30. A blank or unparsable time is ignored and
            // midnight stays.
            if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var st))
                startDate = startDate.Date.Add(st);
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var et))
                endDate = endDate.Date.Add(et);

            // Null means no user filter at all, so entries by every user are counted.
            List<string>? usersToFilter = null;
            // Requested names are trimmed and de-duplicated, and blank ones are dropped.
            var names = (request.UserNames ?? new List<string>())
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct()
                .ToList();
            // The ledger tables record the user by name, not by ID, so any requested IDs are first
            // resolved to user names.
            if (request.UserIds is { Count: > 0 })
            {
                var idNames = await _flapDb.Kullanici
                    .Where(k => request.UserIds.Contains(k.ID))
                    .Select(k => k.KullaniciAdi)
                    .ToListAsync(cancellationToken);
                // Looked-up names are trimmed the same way, so they compare equal to the typed
                // ones.
                var idNamesTrimmed = idNames.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim());
                // Merges both sources without duplicates, so names ["userA"] and looked-up ["userA
                // ", "userB"] give ["userA", "userB"]. The comparison is case-sensitive.
                names = names.Union(idNamesTrimmed).Distinct().ToList();
            }
            // When no usable name remains, even if IDs were sent and none matched, the filter
            // stays null and every user is included.
            if (names.Count > 0)
                usersToFilter = names;

            // With an end time, the upper bound is that time on the end day. Without one, it is the
            // last tick of the end day, so an end date of 10.01.2025 gives 10.01.2025
            // 23:59:59.9999999 and every entry on that day is inside the range.
            var endDateCeil = endDate.TimeOfDay != TimeSpan.Zero ? endDate : endDate.Date.AddDays(1).AddTicks(-1);

            // The order of rows is the report layout. RowType tells the consumer how to render
            // each row, and empty rows act as spacers.
            var rows = new List<DayEndReportRowDto>();
            rows.Add(new DayEndReportRowDto { Label = "Tarihi", SubLabel = "Açıklama", RowType = "Header" });

            // ========================================
            // 1. NAKİT TAHSİLATLAR
            // ========================================
            rows.Add(new DayEndReportRowDto { Label = "Nakit Tahsilatlar", RowType = "Section" });

            // Incoming till movements are stored with HareketTipi set to the character code of 'G'
            // (71). Deleted entries and entries without a date are excluded.
            var cashIncomeQuery = _db.KasaHareketleri
                .Where(c => c.Silindi != true
                    && c.HareketTipi == (int)'G'
                    && c.IslemTarihi != null
                    && c.IslemTarihi >= startDate
                    && c.IslemTarihi <= endDateCeil);
            if (usersToFilter != null)
            {
                // The predicate starts as false, and each name adds an OR term, so a movement
                // matches when its recorder equals any listed name. Each lambda captures its own
                // copy of the name.
                var cashUserPredicate = PredicateBuilder.New<KasaHareketleri>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    cashUserPredicate = cashUserPredicate.Or(c => c.KayitYapanKullanici == u);
                }

                // The LinqKit predicate is a plain expression tree, so EF Core can translate it to SQL. Entries
                // with no recorder are dropped first.
                cashIncomeQuery = cashIncomeQuery.Where(c => c.KayitYapanKullanici != null).Where(cashUserPredicate);
            }
            // The movements are loaded into memory because the detail rows need each one. The
            // total is summed in memory, and a null amount counts as 0.
            var cashIncomeList = await cashIncomeQuery.ToListAsync(cancellationToken);
            decimal cashIncomeTotal = cashIncomeList.Sum(c => c.Tutar ?? 0);
            if (request.IncludeDetailRows)
            {
                foreach (var c in cashIncomeList)
                {
                    // Runs one lookup query per movement. A missing till gives a blank name, so
                    // the label begins with " - ".
                    var kasaIsim = await _db.Kasalar.Where(k => k.KasaID == c.KasaID).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                    rows.Add(new DayEndReportRowDto
                    {
                        SubLabel = $"{kasaIsim ?? ""} - {c.Aciklama ?? ""}",
                        Income = c.Tutar,
                        RowType = "CashIncome"
                    });
                }
            }
            // The total row is added whether or not detail rows were requested.
            rows.Add(new DayEndReportRowDto { SubLabel = "Nakit Tahsilatlar Toplam", Income = cashIncomeTotal, RowType = "Total" });

            // ========================================
            // 2. BANKA GİRİŞLERİ
            // ========================================
            rows.Add(new DayEndReportRowDto { SubLabel = "Banka Girişleri", RowType = "Section" });

            // Incoming bank movements, where GC is "G". POS takings are left out here because they
            // get their own section below, and a null IslemTipi counts as an ordinary bank entry.
            var bankIncomeQuery = _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.GC == "G"
                    && (b.IslemTipi == null || (b.IslemTipi != null && b.IslemTipi != "Pos"))
                    && b.IslemTarihi != null && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil);
            if (usersToFilter != null)
            {
                var bankUserPredicate = PredicateBuilder.New<BankaHareketleri>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    bankUserPredicate = bankUserPredicate.Or(b => b.KayitYapanKullanici == u);
                }

                bankIncomeQuery = bankIncomeQuery.Where(b => b.KayitYapanKullanici != null).Where(bankUserPredicate);
            }
            // Summed in the database. No matching rows yields 0.
            var bankIncomeTotal = await bankIncomeQuery.SumAsync(b => b.Tutar ?? 0, cancellationToken);
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = "Banka Girişleri",
                Income = bankIncomeTotal,
                RowType = "BankIncome"
            });

            rows.Add(new DayEndReportRowDto { SubLabel = "Pos İşlemleri", RowType = "Section" });

            // Card terminal takings are the incoming bank movements whose IslemTipi is exactly
            // "Pos". They use the same range and user filter.
            var posQuery = _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.IslemTipi == "Pos" && b.GC == "G"
                    && b.IslemTarihi != null
                    && b.IslemTarihi >= startDate
                    && b.IslemTarihi <= endDateCeil);
            if (usersToFilter != null)
            {
                var posUserPredicate = PredicateBuilder.New<BankaHareketleri>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    posUserPredicate = posUserPredicate.Or(b => b.KayitYapanKullanici == u);
                }

                posQuery = posQuery.Where(b => b.KayitYapanKullanici != null).Where(posUserPredicate);
            }
            // One sum per bank account. Entries with a null HesapID form their own group and are
            // still listed.
            var posSums = await posQuery
                .GroupBy(b => b.HesapID)
                .Select(g => new
                {
                    HesapID = g.Key,
                    Toplam = g.Sum(x => x.Tutar ?? 0)
                })
                .ToListAsync(cancellationToken);
            // The POS total adds every group, including a null-account group.
            decimal posTotal = posSums.Sum(x => x.Toplam);
            foreach (var p in posSums)
            {
                // Shows the account code, or the account name when the code is null. An unknown
                // account gives a blank label.
                var hesapKodu = await _db.BankaHesaplar
                    .Where(h => h.ID == p.HesapID)
                    .Select(h => h.HesapKodu ?? h.HesapAdi)
                    .FirstOrDefaultAsync(cancellationToken);
                rows.Add(new DayEndReportRowDto
                {
                    SubLabel = hesapKodu ?? "",
                    Income = p.Toplam,
                    RowType = "Pos"
                });
            }
            // The collections total is cash receipts plus bank receipts plus POS takings, and the
            // general total and the balance repeat this sum.
            rows.Add(new DayEndReportRowDto { SubLabel = "TAHSİLAT TOPLAMLARI", Income = cashIncomeTotal + bankIncomeTotal + posTotal, RowType = "Total" });

            // ========================================
            // 4. BOŞ SATIRLAR (2 satır)
            // ========================================
            rows.Add(new DayEndReportRowDto());
            rows.Add(new DayEndReportRowDto());

            // ========================================
            // 5. NAKİT TEDİYELER
            // ========================================
            rows.Add(new DayEndReportRowDto { SubLabel = "Nakit Tediyeler", RowType = "Section" });

            // Outgoing till movements use the character code of 'C' (67). The same range and user
            // filter apply as for cash receipts.
            var cashExpenseQuery = _db.KasaHareketleri
                .Where(c => c.Silindi != true
                    && c.HareketTipi == (int)'C'
                    && c.IslemTarihi != null
                    && c.IslemTarihi >= startDate
                    && c.IslemTarihi <= endDateCeil);
            if (usersToFilter != null)
            {
                var cashExpUserPredicate = PredicateBuilder.New<KasaHareketleri>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    cashExpUserPredicate = cashExpUserPredicate.Or(c => c.KayitYapanKullanici == u);
                }

                cashExpenseQuery = cashExpenseQuery.Where(c => c.KayitYapanKullanici != null).Where(cashExpUserPredicate);
            }
            // Loaded and summed in memory, the same way as cash receipts, so detail rows can be
            // built.
            var cashExpenseList = await cashExpenseQuery.ToListAsync(cancellationToken);
            decimal cashExpenseTotal = cashExpenseList.Sum(c => c.Tutar ?? 0);
            if (request.IncludeDetailRows)
            {
                foreach (var c in cashExpenseList)
                {
                    var kasaIsim = await _db.Kasalar.Where(k => k.KasaID == c.KasaID).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                    rows.Add(new DayEndReportRowDto
                    {
                        SubLabel = $"{kasaIsim ?? ""} - {c.Aciklama ?? ""}",
                        Expense = c.Tutar,
                        RowType = "CashExpense"
                    });
                }
            }
            rows.Add(new DayEndReportRowDto { SubLabel = "Nakit Tediye Toplam", Expense = cashExpenseTotal, RowType = "Total" });

            // ========================================
            // 6. BANKA ÇIKIŞLARI
            // ========================================
            rows.Add(new DayEndReportRowDto { SubLabel = "Banka Çıkışları", RowType = "Section" });

            // All outgoing bank movements, where GC is "C", whatever their IslemTipi.
            var bankExpenseQuery = _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.GC == "C" && b.IslemTarihi != null && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil);
            if (usersToFilter != null)
            {
                var bankExpUserPredicate = PredicateBuilder.New<BankaHareketleri>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    bankExpUserPredicate = bankExpUserPredicate.Or(b => b.KayitYapanKullanici == u);
                }

                bankExpenseQuery = bankExpenseQuery.Where(b => b.KayitYapanKullanici != null).Where(bankExpUserPredicate);
            }
            var bankExpenseTotal = await bankExpenseQuery.SumAsync(b => b.Tutar ?? 0, cancellationToken);
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = "Banka Çıkışları",
                Expense = bankExpenseTotal,
                RowType = "BankExpense"
            });

            // The payments total has no POS term, because POS is only counted as incoming.
            rows.Add(new DayEndReportRowDto { SubLabel = "TEDİYE TOPLAMLARI", Expense = cashExpenseTotal + bankExpenseTotal, RowType = "Total" });

            // ========================================
            // 7. BOŞ SATIR
            // ========================================
            rows.Add(new DayEndReportRowDto());

            // ========================================
            // 8. GENEL TOPLAM
            // ========================================
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = "GENEL TOPLAM",
                Income = cashIncomeTotal + bankIncomeTotal + posTotal,
                Expense = cashExpenseTotal + bankExpenseTotal,
                RowType = "Total"
            });

            // ========================================
            // 10. BAKİYE
            // ========================================
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = "BAKİYE",
                Income = (cashIncomeTotal + bankIncomeTotal + posTotal) - (cashExpenseTotal + bankExpenseTotal),
                RowType = "Balance"
            });

            // Counts the tills only. With cash in 1000, bank in 200, POS 300, cash out 400 and
            // bank out 100, BAKİYE above is 1500 − 500 = 1000 and this row is 1000 − 400 = 600.
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = "KASA(LAR) BAKİYESİ",
                Income = cashIncomeTotal - cashExpenseTotal,
                RowType = "CashBalance"
            });

            // ========================================
            // 10. BOŞ SATIR
            // ========================================
            rows.Add(new DayEndReportRowDto());

            // ========================================
            // 11. YURTİÇİ SATIŞ FATURASI
            // ========================================
            var facturesQuery = _db.Fatura
                .Where(f => (f.Silindi == 0 || f.Silindi == null)
                    && f.FaturaTuru == "SF" && f.FaturasiIptal != true
                    && f.KayitTarihi >= startDate && f.KayitTarihi <= endDateCeil);
            // Sales invoices (FaturaTuru "SF") that are neither deleted nor cancelled, ranged on
            // KayitTarihi. Here Silindi is compared to 0 or null rather than a bool.
            if (usersToFilter != null)
            {
                var invUserPredicate = PredicateBuilder.New<Fatura>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    invUserPredicate = invUserPredicate.Or(f => f.KayitYapanKullanici == u);
                }

                facturesQuery = facturesQuery.Where(f => f.KayitYapanKullanici != null).Where(invUserPredicate);
            }
            // When set, only invoices whose Aciklama3 is blank, null or "Fatura" are kept.
            if (request.ExcludeCashReceipts)
                facturesQuery = facturesQuery.Where(f => f.Aciklama3 == "" || f.Aciklama3 == "Fatura" || f.Aciklama3 == null);

            // Sums the invoice grand totals in the database, with a null grand total counting as
            // 0.
            var domesticSalesInvoiceTotal = await facturesQuery.SumAsync(f => f.GenelToplam ?? 0, cancellationToken);
            rows.Add(new DayEndReportRowDto
            {
                SubLabel = "Yurtiçi Satış Faturası",
                Income = domesticSalesInvoiceTotal,
                RowType = "DomesticSales"
            });

            // ========================================
            // 11. KASA BAKİYELERİ (opsiyonel)
            // ========================================
            var kasaBalances = new List<DayEndReportKasaBalanceDto>();
            // Both balance lists stay empty unless IncludeCashAndBankBalances is set, and the
            // response still carries them.
            var bankBalances = new List<DayEndReportBankBalanceDto>();

            // Adds per-till and per-account net figures for the same range and user filter.
            if (request.IncludeCashAndBankBalances)
            {
                rows.Add(new DayEndReportRowDto());

                // Kasa bakiyeleri
                rows.Add(new DayEndReportRowDto { SubLabel = "Kasa Toplamları", RowType = "Section" });
                // First pass: finds which tills have movements in the range recorded by the chosen
                // users.
                var cashBalanceQuery = _db.KasaHareketleri
                    .Where(k => k.IslemTarihi >= startDate
                        && k.IslemTarihi <= endDateCeil);
                if (usersToFilter != null)
                {
                    var cashBalUserPredicate = PredicateBuilder.New<KasaHareketleri>(false);
                    foreach (var name in usersToFilter)
                    {
                        var u = name;
                        cashBalUserPredicate = cashBalUserPredicate.Or(k => k.KayitYapanKullanici == u);
                    }

                    cashBalanceQuery = cashBalanceQuery.Where(k => k.KayitYapanKullanici != null).Where(cashBalUserPredicate);
                }
                // The distinct till IDs decide which tills get a balance row. A till with no
                // movements in the range gets none.
                var kasaIds = await cashBalanceQuery
                    .Select(k => k.KasaID)
                    .Distinct()
                    .ToListAsync(cancellationToken);
                // Null till IDs are skipped. Each remaining till is queried twice, once for
                // incoming and once for outgoing.
                foreach (var kid in kasaIds.Where(id => id.HasValue))
                {
                    // Incoming movements for this till only, with deleted ones excluded and the
                    // user filter applied again.
                    var cashGiris = _db.KasaHareketleri
                        .Where(k => k.KasaID == kid && k.Silindi != true
                            && k.HareketTipi == (int)'G'
                            && k.IslemTarihi >= startDate && k.IslemTarihi <= endDateCeil);
                    if (usersToFilter != null)
                    {
                        var cashGirUserPredicate = PredicateBuilder.New<KasaHareketleri>(false);
                        foreach (var name in usersToFilter)
                        {
                            var u = name;
                            cashGirUserPredicate = cashGirUserPredicate.Or(k => k.KayitYapanKullanici == u);
                        }

                        cashGiris = cashGiris.Where(k => k.KayitYapanKullanici != null).Where(cashGirUserPredicate);
                    }
                    // Summed in the database, giving 0 when the till had no incoming movements.
                    var giris = await cashGiris.SumAsync(k => k.Tutar ?? 0, cancellationToken);

                    var cashCikis = _db.KasaHareketleri
                        .Where(k => k.KasaID == kid && k.Silindi != true
                            && k.HareketTipi == (int)'C'
                            && k.IslemTarihi >= startDate && k.IslemTarihi <= endDateCeil);
                    if (usersToFilter != null)
                    {
                        var cashCikUserPredicate = PredicateBuilder.New<KasaHareketleri>(false);
                        foreach (var name in usersToFilter)
                        {
                            var u = name;
                            cashCikUserPredicate = cashCikUserPredicate.Or(k => k.KayitYapanKullanici == u);
                        }

                        cashCikis = cashCikis.Where(k => k.KayitYapanKullanici != null).Where(cashCikUserPredicate);
                    }
                    // Outgoing sum for this till, built the same way as the incoming one.
                    var cikis = await cashCikis.SumAsync(k => k.Tutar ?? 0, cancellationToken);

                    // The till balance is incoming minus outgoing, so 500 in and 120 out gives
                    // 380. The result is negative when more went out.
                    var kasaIsim = await _db.Kasalar.Where(k => k.KasaID == kid).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                    kasaBalances.Add(new DayEndReportKasaBalanceDto { KasaIsim = kasaIsim, Balance = giris - cikis });
                    rows.Add(new DayEndReportRowDto
                    {
                        SubLabel = kasaIsim ?? "",
                        Income = giris - cikis,
                        RowType = "KasaBalance"
                    });
                }

                rows.Add(new DayEndReportRowDto());
                rows.Add(new DayEndReportRowDto { SubLabel = "Banka Toplamları", RowType = "Section" });
                // Banka bakiyeleri hesap bazlı
                var bankBalanceQuery = _db.BankaHareketleri
                    .Where(b => b.Silindi != true && b.IslemTarihi >= startDate && b.IslemTarihi <= endDateCeil);
                if (usersToFilter != null)
                {
                    var bankBalUserPredicate = PredicateBuilder.New<BankaHareketleri>(false);
                    foreach (var name in usersToFilter)
                    {
                        var u = name;
                        bankBalUserPredicate = bankBalUserPredicate.Or(b => b.KayitYapanKullanici == u);
                    }

                    bankBalanceQuery = bankBalanceQuery.Where(b => b.KayitYapanKullanici != null).Where(bankBalUserPredicate);
                }
                // Groups the bank movements by account and sums incoming and outgoing separately
                // inside each group, all in one query.
                var bankGroups = await bankBalanceQuery
                    .GroupBy(b => b.HesapID)
                    .Select(g => new
                    {
                        HesapID = g.Key,
                        G = g.Where(x => x.GC == "G").Sum(x => x.Tutar ?? 0),
                        C = g.Where(x => x.GC == "C").Sum(x => x.Tutar ?? 0)
                    })
                    .ToListAsync(cancellationToken);
                // Unlike the POS section, a group with a null account is skipped here.
                foreach (var b in bankGroups.Where(x => x.HesapID.HasValue))
                {
                    var hesapKodu = await _db.BankaHesaplar
                        .Where(h => h.ID == b.HesapID)
                        .Select(h => h.HesapKodu ?? h.HesapAdi)
                        .FirstOrDefaultAsync(cancellationToken);
                    // An account with 800 incoming and 250 outgoing gets a balance of 550.
                    var balance = b.G - b.C;
                    bankBalances.Add(new DayEndReportBankBalanceDto { Hesap = hesapKodu, Bakiye = balance });
                    rows.Add(new DayEndReportRowDto
                    {
                        SubLabel = hesapKodu ?? "",
                        Income = balance,
                        RowType = "BankBalance"
                    });
                }
            }

            // Credit sales are listed after the optional balances, or straight after the invoice
            // row when those are off.
            rows.Add(new DayEndReportRowDto());
            rows.Add(new DayEndReportRowDto { SubLabel = "Veresiye Satışlar", RowType = "Section" });

            // Joins till records to bill headers on AdisyonNo and keeps the "Veresiye" records.
            // The date range is checked on the header's DuzenlemeTarihi, and a null amount becomes
            // 0. With a user filter, only bills whose invoice (FaturaID) was recorded by a listed
            // user are kept, the same recorder the invoice section filters on.
            var creditSalesQuery = _db.RestaurantAdisyonKasa
                .Join(_db.RestaurantAdisyonUst, c => c.AdisyonNo, z => z.AdisyonNo, (c, z) => new { c, z })
                .Where(x =>
                    x.c.Tur == "Veresiye" &&
                    x.z.DuzenlemeTarihi >= startDate &&
                    x.z.DuzenlemeTarihi <= endDateCeil);
            if (usersToFilter != null)
            {
                var crdUserPredicate = PredicateBuilder.New<Fatura>(false);
                foreach (var name in usersToFilter)
                {
                    var u = name;
                    crdUserPredicate = crdUserPredicate.Or(f => f.KayitYapanKullanici == u);
                }

                var userInvoices = _db.Fatura.Where(f => f.KayitYapanKullanici != null).Where(crdUserPredicate);
                creditSalesQuery = creditSalesQuery.Where(x => userInvoices.Any(f => f.FaturaID == x.z.FaturaID));
            }
            var creditSales = await creditSalesQuery
                .Select(x => new DayEndReportCreditSaleDto
                {
                    CariIsim = x.z.CariIsim,
                    Tutar = x.c.Tutar ?? 0
                })
                .ToListAsync(cancellationToken);

            // Entries with a blank customer name get no row, but they stay in the CreditSales list
            // of the response.
            foreach (var crdSale in creditSales.Where(c => !string.IsNullOrWhiteSpace(c.CariIsim)))
            {
                rows.Add(new DayEndReportRowDto
                {
                    SubLabel = crdSale.CariIsim,
                    Income = crdSale.Tutar,
                    RowType = "CreditSale"
                });
            }

            // The totals are returned as separate fields beside the rows, so a caller can read
            // them without parsing the row list.
            var response = new DayEndReportResponse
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
            };

            // Always a success at this point, since the only failure path is an unparsable date.
            return Response<DayEndReportResponse>.SuccessResult(response);
        }
    }
}
