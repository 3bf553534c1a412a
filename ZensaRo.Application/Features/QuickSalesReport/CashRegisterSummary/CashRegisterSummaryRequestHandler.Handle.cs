/*
 * Turns a request with a date range, optional times and optional user filters into a flat list of
 * labelled report rows and a set of headline totals. Handle parses the dates and merges user IDs
 * and user names into one name list. It then runs a series of independent Entity Framework queries
 * against _db, each bounded by start and endCeil. The cash and bank receipt and payment sections
 * apply the user list, while sales invoices, per-box and per-account balances, credit sales,
 * turnover, discounts and complimentary totals cover every user. Rows are appended in display
 * order, so the position of each Add call decides where a row appears in the report.
 */
using LinqKit;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Domain.Entities.Stock;
using System.Linq;

namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary;

public partial class CashRegisterSummaryRequestHandler : IRequestHandler<CashRegisterSummaryRequest, Response<CashRegisterSummaryResponse>>
{
    /// <summary>
    /// Returns a failure response on an unparsable date or a failed user lookup. Otherwise every
    /// section is built one after another on the same context, each await finishing before the next
    /// query starts.
    /// </summary>
    public async Task<Response<CashRegisterSummaryResponse>> Handle(CashRegisterSummaryRequest request, CancellationToken cancellationToken)
    {
        // Each lowercase z becomes a colon before trimming. A null date turns into an empty
        // string, which then fails TryParseExact and yields the format error.
        string? startStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        string? endStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

        // Parsing is exact against the DateFormats patterns with the invariant culture, so the
        // server's locale does not change which inputs are accepted.
        if (!DateTime.TryParseExact(startStr, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime start) ||
            !DateTime.TryParseExact(endStr, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime end))
        {
            return Response<CashRegisterSummaryResponse>.Fail(["Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)."]);
        }
        // Any time part in the parsed dates is dropped here, so only StartTime and EndTime supply
        // times of day.
        start = start.Date;
        end = end.Date;
        // A blank or unparsable StartTime leaves start at midnight. EndTime falls back to 23:59:59
        // in the same cases.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTime))
            start = start.Add(startTime);
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTime))
            end = end.Add(endTime);
        else
            end = end.Add(new TimeSpan(23, 59, 59));

        // endCeil is the parsed end: an end of 15.01.2026 14:30 gives 15.01.2026 14:30, and the
        // 23:59:59 default is widened to the last tick of the end date, 23:59:59.9999999. Every
        // query below uses it as the inclusive upper bound and start as the lower one.
        DateTime endCeil = end.TimeOfDay == new TimeSpan(23, 59, 59) ? end.Date.AddDays(1).AddTicks(-1) : end;

        // Stays null when neither UserNames nor UserIds yield a name, and the sections below read
        // null as no user filter.
        List<string>? userNames = null;

        // Kullanıcı adı filtresi + UserIds filtresi birleştirilir
        var userNamesFromFilter = request.UserNames?
            .Where(x => !string.IsNullOrWhiteSpace(x))
            .Select(x => x.Trim())
            .Distinct()
            .ToList() ?? new List<string>();

        // IDs are resolved to KullaniciAdi through _dbFlap, then trimmed, stripped of blanks and
        // merged with the explicit names without duplicates.
        if (request.UserIds is { Count: > 0 })
        {
            try
            {
                var fromIds = await _dbFlap.Kullanici
                    .Where(k => request.UserIds.Contains(k.ID))
                    .Select(k => k.KullaniciAdi)
                    .ToListAsync(cancellationToken);

                var fromIdsTrimmed = fromIds.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).Distinct().ToList();
                userNamesFromFilter = userNamesFromFilter.Union(fromIdsTrimmed).Distinct().ToList();
            }
            catch (Exception ex)
            {
                // Any exception from the lookup ends the request with its message; the report does
                // not fall back to an unfiltered run.
                return Response<CashRegisterSummaryResponse>.Fail([$"Kullanıcı listesi alınamadı (UserIds). {ex.Message}"]);
            }
        }

        if (userNamesFromFilter.Count > 0)
            userNames = userNamesFromFilter;

        // Every section appends to this one list in display order, and RowType tells the consumer
        // how to render each row.
        var rows = new List<CashRegisterSummaryRow>();
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Açıklama", RowType = "Header" });

        // Nakit Tahsilatlar – KasaHareketleri HareketTipi='G'
        var kasaIncomeQuery = _db.KasaHareketleri
            .Where(c => c.Silindi != true && c.HareketTipi == 'G' && c.IslemTarihi != null && c.IslemTarihi >= start && c.IslemTarihi <= endCeil);
        if (userNames is not null)
        {
            // The predicate starts at false, so the ORed clauses match a row when its
            // KayitYapanKullanici equals any listed name. The combined predicate is a plain expression
            // tree, so Entity Framework can translate it. Rows with no recording user are dropped
            // whenever a filter is active.
            var userFilter = LinqKit.PredicateBuilder.New<KasaHareketleri>(false);
            foreach (var name in userNames)
                userFilter = userFilter.Or(c => c.KayitYapanKullanici == name);
            kasaIncomeQuery = kasaIncomeQuery.Where(c => c.KayitYapanKullanici != null).Where(userFilter);
        }
        // Receipts are loaded in full rather than summed in the database because the optional
        // detail rows need each record.
        var kasaIncome = await kasaIncomeQuery.ToListAsync(cancellationToken);
        decimal nakitTahsilatTotal = kasaIncome.Sum(c => c.Tutar ?? 0);

        rows.Add(new CashRegisterSummaryRow { Aciklama = "Nakit Tahsilatlar", RowType = "SectionTitle" });
        if (request.ShowCashDetails)
        {
            foreach (var c in kasaIncome)
            {
                // One lookup per receipt fetches the cash box name. An unknown KasaID gives an
                // empty name, so the label starts with " - ".
                string kasaIsim = await _db.Kasalar.Where(k => k.KasaID == c.KasaID).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken) ?? "";
                 rows.Add(new CashRegisterSummaryRow
                 {
                     Tarihi = c.IslemTarihi,
                     Aciklama = $"{kasaIsim} - {c.Aciklama}",
                     Gelir = c.Tutar,
                     RowType = "Detail"
                 });
            }
        }
        // The subtotal is emitted even when detail rows are hidden, and ShowCashDetails never
        // changes the total.
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Nakit Tahsilatlar Toplam", Gelir = nakitTahsilatTotal, RowType = "Subtotal" });

        // Banka Girişleri – Pos dışı GC='G'
        var posQuery = _db.BankaHareketleri
            .Where(b => b.Silindi != true && b.GC == "G" && (b.IslemTipi == null || b.IslemTipi != "Pos") && b.IslemTarihi != null && b.IslemTarihi >= start && b.IslemTarihi <= endCeil);
        if (userNames is not null)
        {
            // Same any-of-names filter, built again for each query because each predicate is typed
            // to its own entity.
            var userFilter = LinqKit.PredicateBuilder.New<BankaHareketleri>(false);
            foreach (var name in userNames)
                userFilter = userFilter.Or(b => b.KayitYapanKullanici == name);
            posQuery = posQuery.Where(b => b.KayitYapanKullanici != null).Where(userFilter);
        }
        decimal posGirisTotal = await posQuery.SumAsync(b => b.Tutar ?? 0, cancellationToken);
        // This section title carries its amount directly and has no detail rows under it.
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Banka Girişleri", Gelir = posGirisTotal, RowType = "SectionTitle" });
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Pos İşlemleri Giriş", RowType = "SectionTitle" });

        // Pos hesap bazlı toplam
        var posQuery2 = _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.IslemTipi == "Pos" && b.GC == "G" && b.IslemTarihi != null && b.IslemTarihi >= start && b.IslemTarihi <= endCeil);
        if (userNames is not null)

        {
            var userFilter = LinqKit.PredicateBuilder.New<BankaHareketleri>(false);
            foreach (var name in userNames)
                userFilter = userFilter.Or(b => b.KayitYapanKullanici == name);
            posQuery2 = posQuery2.Where(b => b.KayitYapanKullanici != null).Where(userFilter);
        }
        // Card-terminal receipts are summed per HesapID in the database. A null HesapID forms its
        // own group, whose account lookup finds nothing and yields an empty label.
        var posByHesap = await posQuery2
            .GroupBy(b => b.HesapID)
            .Select(g => new { HesapID = g.Key, Toplam = g.Sum(x => x.Tutar ?? 0) })
            .ToListAsync(cancellationToken);
        decimal posTotal = posByHesap.Sum(x => x.Toplam);
        foreach (var p in posByHesap)
        {
            // Uses HesapKodu and falls back to HesapAdi when the code is null.
            string? hesap = await _db.BankaHesaplar.Where(h => h.ID == p.HesapID).Select(h => h.HesapKodu ?? h.HesapAdi).FirstOrDefaultAsync(cancellationToken);
            rows.Add(new CashRegisterSummaryRow { Aciklama = hesap ?? "", Gelir = p.Toplam, RowType = "Detail" });
        }
        // For example, 500 of cash, 200 of non-Pos bank and 300 of Pos receipts give a receipts
        // total of 1,000.
        decimal tahsilatToplam = nakitTahsilatTotal + posGirisTotal + posTotal;
        rows.Add(new CashRegisterSummaryRow { Aciklama = "TAHSİLAT TOPLAMLARI", Gelir = tahsilatToplam, RowType = "Total" });
        rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });
        rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });

        // Nakit Tediyeler – KasaHareketleri HareketTipi='C'
        var kasaTediyeQuery = _db.KasaHareketleri
            .Where(c => c.Silindi != true && c.HareketTipi == 'C' && c.IslemTarihi != null && c.IslemTarihi >= start && c.IslemTarihi <= endCeil);
        if (userNames is not null)
        {
            var userFilter = LinqKit.PredicateBuilder.New<KasaHareketleri>(false);
            foreach (var name in userNames)
                userFilter = userFilter.Or(c => c.KayitYapanKullanici == name);
            kasaTediyeQuery = kasaTediyeQuery.Where(c => c.KayitYapanKullanici != null).Where(userFilter);
        }
        // Payments mirror the receipts section, with HareketTipi 'C' and amounts placed in Gider
        // instead of Gelir.
        var kasaTediye = await kasaTediyeQuery.ToListAsync(cancellationToken);
        decimal nakitTediyeTotal = kasaTediye.Sum(c => c.Tutar ?? 0);
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Nakit Tediyeler", RowType = "SectionTitle" });
        if (request.ShowCashDetails)
        {
            foreach (var c in kasaTediye)
            {
                string kasaIsim = await _db.Kasalar.Where(k => k.KasaID == c.KasaID).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken) ?? "";
                 rows.Add(new CashRegisterSummaryRow
                 {
                     Tarihi = c.IslemTarihi,
                     Aciklama = $"{kasaIsim} - {c.Aciklama}",
                     Gider = c.Tutar,
                     RowType = "Detail"
                 });
            }
        }
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Nakit Tediye Toplam", Gider = nakitTediyeTotal, RowType = "Subtotal" });

        // Banka Çıkışları – GC='C'
        var posCikisQuery = _db.BankaHareketleri
            .Where(b => b.Silindi != true && b.GC == "C" && b.IslemTarihi != null && b.IslemTarihi >= start && b.IslemTarihi <= endCeil);
        if (userNames is not null)
        {
            var userFilter = LinqKit.PredicateBuilder.New<BankaHareketleri>(false);
            foreach (var name in userNames)
                userFilter = userFilter.Or(b => b.KayitYapanKullanici == name);
            posCikisQuery = posCikisQuery.Where(b => b.KayitYapanKullanici != null).Where(userFilter);
        }
        decimal posCikisTotal = await posCikisQuery.SumAsync(b => b.Tutar ?? 0, cancellationToken);
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Banka Çıkışları", Gider = posCikisTotal, RowType = "SectionTitle" });

        decimal tediyeToplam = nakitTediyeTotal + posCikisTotal;
        rows.Add(new CashRegisterSummaryRow { Aciklama = "TEDİYE TOPLAMLARI", Gider = tediyeToplam, RowType = "Total" });
        rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });
        // Genel toplam = sadece Tahsilat + Tediye (Satış satırları buraya dahil değil)
        rows.Add(new CashRegisterSummaryRow { Aciklama = "GENEL TOPLAM", Gelir = tahsilatToplam, Gider = tediyeToplam, RowType = "Total" });
        // With receipts of 1,000 and payments of 400, BAKİYE is 600. The cash box balance on the
        // next row uses cash only, so 500 cash in and 150 cash out give 350.
        rows.Add(new CashRegisterSummaryRow { Aciklama = "BAKİYE", Gelir = tahsilatToplam - tediyeToplam, RowType = "Total" });
        rows.Add(new CashRegisterSummaryRow { Aciklama = "KASA(LAR) BAKİYESİ", Gelir = nakitTahsilatTotal - nakitTediyeTotal, RowType = "Total" });
        rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });

        // Yurtiçi satış faturaları (iptal edilmemiş; kullanıcı filtresinden etkilenmez)
        decimal yurticiSatisTutar = await _db.Fatura
            .Where(f => (f.Silindi == 0 || f.Silindi == default(int?)) && f.FaturaTipi == "H" && f.FaturaTuru == "SF" && f.FaturasiIptal != true
                && f.KayitTarihi >= start && f.KayitTarihi <= endCeil)
            .SumAsync(f => f.GenelToplam ?? 0, cancellationToken);

        rows.Add(new CashRegisterSummaryRow { Aciklama = "Yurtiçi Satış Faturası", Gelir = yurticiSatisTutar, RowType = "Subtotal" });

        if (request.ShowCashTotals)
        {
            rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });
            rows.Add(new CashRegisterSummaryRow { Aciklama = "Kasa Toplamları", RowType = "SectionTitle" });
            // Box IDs come from every movement in range, deleted or not, while the sums below skip
            // deleted rows. A box whose movements are all deleted therefore still gets a row
            // showing 0.
            var kasaIds = await _db.KasaHareketleri
                .Where(k => k.IslemTarihi >= start && k.IslemTarihi <= endCeil)
                .Select(k => k.KasaID)
                .Distinct()
                .ToListAsync(cancellationToken);
            // Null box IDs are skipped. Each remaining box costs three queries: incoming sum,
            // outgoing sum and name.
            foreach (int? kid in kasaIds.Where(id => id.HasValue))
            {
                decimal kasaGiren = await _db.KasaHareketleri
                    .Where(k => k.KasaID == kid && k.Silindi != true && k.HareketTipi == 'G' && k.IslemTarihi >= start && k.IslemTarihi <= endCeil)
                    .SumAsync(k => k.Tutar ?? 0, cancellationToken);
                decimal kasaCikan = await _db.KasaHareketleri
                    .Where(k => k.KasaID == kid && k.Silindi != true && k.HareketTipi == 'C' && k.IslemTarihi >= start && k.IslemTarihi <= endCeil)
                    .SumAsync(k => k.Tutar ?? 0, cancellationToken);
                string? kasaAd = await _db.Kasalar.Where(k => k.KasaID == kid).Select(k => k.KasaIsim).FirstOrDefaultAsync(cancellationToken);
                // The net per box is incoming minus outgoing, so 800 in and 300 out shows 500. The
                // user filter does not apply here.
                rows.Add(new CashRegisterSummaryRow { Aciklama = kasaAd ?? "", Gelir = kasaGiren - kasaCikan, RowType = "Detail" });
            }
        }

        if (request.ShowBankTotals)
        {
            rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });
            rows.Add(new CashRegisterSummaryRow { Aciklama = "Banka Toplamları", RowType = "SectionTitle" });
            // Both directions are summed per account in a single grouped query. A row whose GC is
            // neither "G" nor "C" counts toward neither sum.
            var bankTotals = await _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.IslemTarihi >= start && b.IslemTarihi <= endCeil)
                .GroupBy(b => b.HesapID)
                .Select(g => new
                {
                    HesapID = g.Key,
                    G = g.Where(x => x.GC == "G").Sum(x => x.Tutar ?? 0),
                    C = g.Where(x => x.GC == "C").Sum(x => x.Tutar ?? 0)
                })
                .ToListAsync(cancellationToken);
            // Movements without an account are left out of this section.
            foreach (var t in bankTotals.Where(x => x.HesapID.HasValue))
            {
                string? hesapAd = await _db.BankaHesaplar.Where(h => h.ID == t.HesapID).Select(h => h.HesapKodu ?? h.HesapAdi).FirstOrDefaultAsync(cancellationToken);
                rows.Add(new CashRegisterSummaryRow { Aciklama = hesapAd ?? "", Gelir = t.G - t.C, RowType = "Detail" });
            }
        }

        // Veresiye Satışlar – RestaurantAdisyonKasa Tur='Veresiye' ile bağlı adisyon (RestaurantAdisyonUst.AdisyonNo = RestaurantAdisyonKasa.AdisyonNo)
        rows.Add(new CashRegisterSummaryRow { RowType = "Spacer" });
        rows.Add(new CashRegisterSummaryRow { Aciklama = "Veresiye Satışlar", RowType = "SectionTitle" });
        // Credit payments are joined to their ticket header on AdisyonNo and dated by the header's
        // DuzenlemeTarihi. If several headers share an AdisyonNo, the payment appears once per
        // header.
        var veresiyeQuery = _db.RestaurantAdisyonKasa
            .Join(_db.RestaurantAdisyonUst,
                c => c.AdisyonNo,
                z => z.AdisyonNo,
                (c, z) => new { c, z })
            .Where(j => j.c.Tur == "Veresiye"
                && j.z.DuzenlemeTarihi >= start && j.z.DuzenlemeTarihi <= endCeil);
        var veresiyeRows = await veresiyeQuery
            .Select(j => new { CariIsim = j.z.CariIsim, Tutar = j.c.Tutar ?? 0 })
            .ToListAsync(cancellationToken);
        // Entries with a blank CariIsim get no report row, but they still reach CreditSales in the
        // response.
        foreach (var r in veresiyeRows.Where(r => !string.IsNullOrWhiteSpace(r.CariIsim)))
            rows.Add(new CashRegisterSummaryRow { Aciklama = r.CariIsim, Gelir = r.Tutar, RowType = "Detail" });

        // Banka çıkışları toplamı (kullanıcı filtresinden etkilenmez)
        decimal bankaCikisToplam = await _db.BankaHareketleri
            .Where(b => b.Silindi != true && b.GC == "C" && b.IslemTarihi != null && b.IslemTarihi >= start && b.IslemTarihi <= endCeil)
            .SumAsync(b => b.Tutar ?? 0, cancellationToken);

        // Ciro – satış faturaları (H/SF) eksi İ/AF faturaları
        decimal cirotutari = await _db.Fatura
            .Where(f => (f.Silindi == 0 || f.Silindi == default(int?)) && f.FaturaTipi == "H" && f.FaturaTuru == "SF"
                && f.KayitTarihi != null && f.KayitTarihi >= start && f.KayitTarihi <= endCeil)
            .SumAsync(f => f.GenelToplam ?? 0, cancellationToken);

        decimal iadeTutar = await _db.Fatura
            .Where(f => (f.Silindi == 0 || f.Silindi == default(int?)) && f.FaturaTipi == "İ" && f.FaturaTuru == "AF"
                && f.KayitTarihi != null && f.KayitTarihi >= start && f.KayitTarihi <= endCeil)
            .SumAsync(f => f.GenelToplam ?? 0, cancellationToken);
        // For example, 10,000 of H/SF invoices and 1,200 of İ/AF invoices give a turnover of
        // 8,800.
        cirotutari -= iadeTutar;

        // Alt İskonto (faturadaki Alt Toplam İskonto tutarı)
        decimal altIskontoTutar = await _db.Fatura
            .Where(f => (f.Silindi == 0 || f.Silindi == default(int?)) && f.FaturasiIptal != true && f.KayitTarihi != null && f.KayitTarihi >= start && f.KayitTarihi <= endCeil && (f.AltIskonto ?? 0) > 0)
            .SumAsync(f => f.AltIskonto ?? 0, cancellationToken);

        // İkram (yüzde 100 iskontolu stok hareketleri)
        decimal ikramTutar = await _db.StokHareketleri
            .Join(_db.Fatura, c => c.UstID, f => f.FaturaID, (c, f) => new { c, f })
            .Where(x => x.c.Silindi != true && x.f.FaturaTipi == "H" && x.f.FaturaTuru == "SF" && x.c.Iskonto1 == 100
                && x.f.KayitTarihi != null && x.f.KayitTarihi >= start && x.f.KayitTarihi <= endCeil)
            .SumAsync(x => x.c.KdvliIndirimliTutar ?? 0, cancellationToken);

        // Most headline totals reuse the section values. PosExpense is the exception and takes the
        // unfiltered bank outgoing sum. PosIncome and CreditSales are projected into anonymous
        // objects.
        var response = new CashRegisterSummaryResponse
        {
            Rows = rows,
            CashIncomeTotal = nakitTahsilatTotal,
            PosIncome = posByHesap
                .Select(p => new { p.HesapID, Gelir = p.Toplam })
                .ToList(),
            EftTransferIncome = null,
            TotalIncome = tahsilatToplam,
            CashExpenseTotal = nakitTediyeTotal,
            PosExpense = bankaCikisToplam,
            EftTransferExpense = null,
            TotalExpense = tediyeToplam,
            BalanceTotal = tahsilatToplam - tediyeToplam,
            CreditSales = veresiyeRows
                .Select(cs => new { cs.CariIsim, cs.Tutar })
                .ToList(),
            DiscountsTotal = altIskontoTutar,
            ComplimentaryTotal = ikramTutar,
            Turnover = cirotutari,
            DomesticSales = yurticiSatisTutar,
            RestaurantSales = 0,
            StockBalanceReport = 0
        };

        // Returned even when every section is empty; the row list then holds only the header,
        // section titles, zero totals and spacers.
        return Response<CashRegisterSummaryResponse>.SuccessResult(response);
    }
}
