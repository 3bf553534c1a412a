/*
 * Builds one query over non-deleted customer accounts. It joins each account to its non-deleted
 * transactions to sum local and foreign debit, credit and balance, and attaches the newest payment
 * note, group code texts and currency code through correlated subqueries. Optional request fields
 * then add filters and an ordering (a whitelisted column for MusteriListesi, CariID otherwise), all
 * composed onto the same IQueryable so the database runs them as one statement. The method counts
 * the filtered rows and loads one page. It then replaces each loaded row's Bakiye with the value
 * of the database function dbo.CariBakiye. Only the MusteriListesi and EtkinlestirilmisSecime
 * opening types (the ones GetCustomerList serves) get the page back; other types receive an
 * empty response.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Enum;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using ZensaRo.Persistence.Abstractions;
using System.Linq;

namespace ZensaRo.Persistence.Repositories;

public partial class CustomerRepository : GenericRepository<Cariler>, ICustomerRepository
{
    /// <summary>
    /// PageNumber 0 is treated as page 1. PageSize is used as given, both for the page count and
    /// for Skip/Take.
    /// </summary>
    public async Task<GetCustomerListResponse> GetCustomerListAsync(CustomerListFilter request, int PageNumber, int PageSize)
    {
        try
        {
            // Both base queries drop soft-deleted rows (Silindi true) before anything else is
            // composed on them, so deleted transactions never enter the sums and deleted notes are
            // never picked as the latest.
            var cariHareketQuery = _context.CariHareketleri.Where(x => x.Silindi == false);
            var cariNotQuery = _context.CariOdemeNotlari.Where(x => x.Silindi == false);

            if (request.BalanceDate is not null)
            {
                // Adding one day to the date part makes the cut-off 00:00 of the next day. Any
                // time on day D therefore keeps every transaction on day D, and one stamped
                // exactly at the following midnight falls outside.
                DateTime tarih = request.BalanceDate.Value.Date.AddDays(1);
                cariHareketQuery = cariHareketQuery.Where(x => x.Tarih < tarih);
            }

            // Runs immediately as its own query. An empty code and a code not found in Dovizler
            // both give 0, and the foreign sums below then count only transactions whose DovizID
            // is 0.
            int dovizID = string.IsNullOrEmpty(request.CurrencyCode) ? 0 : _context.Dovizler.FirstOrDefault(x => x.DovizKod == request.CurrencyCode)?.DovizID ?? 0;
            // Applies to the count, the page query and the per-row function calls that follow on
            // this context.
            _context.Database.SetCommandTimeout(120); // Timeout'u 120 saniyeye çıkar

            // Accounts whose CariKod contains the text "guid" are left out. The GroupJoin keeps
            // accounts with no transactions, and their sums fall back to 0 through the ??
            // operators. A transaction with DovizHareketineIsle false or null counts toward local
            // Borc and Alacak, for example Borc 500 and Alacak 200 give Bakiye 300. One flagged
            // true counts only in the foreign figures, and only when its DovizID equals dovizID.
            // Each note field picks the note with the latest TahattutEdilenOdemeTarihi and is left
            // at its default when there are no notes. Group codes must match both the ID and the
            // Tur name, or they come back null.
            var cariQueryable = _context.Cariler
                .Where(i => !i.CariKod.Contains("guid") && i.Silindi == false)
                .GroupJoin(
                    cariHareketQuery,
                    i => i.CariID,
                    k => k.CariID,
                    (i, temp) => new Cariler
                    {
                        CariID = i.CariID,
                        CariIsim = i.CariIsim,
                        CariAdi = i.CariAdi,
                        CariSoyadi = i.CariSoyadi,
                        CariKod = i.CariKod,
                        Durum = i.Durum,
                        CariOdemeNotu = cariNotQuery.Where(x => x.CariID == i.CariID).OrderByDescending(x => x.TahattutEdilenOdemeTarihi).Select(x => x.OdemeNotu).FirstOrDefault(),
                        CariOdemeTarihi = cariNotQuery.Where(x => x.CariID == i.CariID).OrderByDescending(x => x.TahattutEdilenOdemeTarihi).Select(x => x.TahattutEdilenOdemeTarihi).FirstOrDefault(),
                        OdemeTutari = cariNotQuery.Where(x => x.CariID == i.CariID).OrderByDescending(x => x.TahattutEdilenOdemeTarihi).Select(x => x.OdemeTutari).FirstOrDefault(),
                        OdemeNotunuKayitYapan = cariNotQuery.Where(x => x.CariID == i.CariID).OrderByDescending(x => x.TahattutEdilenOdemeTarihi).Select(x => x.KayitEdenKullanici).FirstOrDefault(),
                        OdemeNotuKayitTarihi = cariNotQuery.Where(x => x.CariID == i.CariID).OrderByDescending(x => x.TahattutEdilenOdemeTarihi).Select(x => x.KayitTarihi).FirstOrDefault(),
                        Borc = temp.Where(x => x.DovizHareketineIsle != true).Sum(x => x.Borc) ?? 0, // Nullable float hata veriyo
                        Alacak = temp.Where(x => x.DovizHareketineIsle != true).Sum(x => x.Alacak) ?? 0, // Nullable float hata veriyo
                        Bakiye = (temp.Where(x => x.DovizHareketineIsle != true).Sum(x => x.Borc) ?? 0) -
                                 (temp.Where(x => x.DovizHareketineIsle != true).Sum(x => x.Alacak) ?? 0), // Nullable float hata veriyo
                        ParaBirimi = "TL",
                        DovizBorc = (temp.Where(x => (x.DovizHareketineIsle ?? false) && x.DovizID == dovizID).Sum(x => x.DovizBorc) ?? 0),
                        DovizAlacak = (temp.Where(x => (x.DovizHareketineIsle ?? false) && x.DovizID == dovizID).Sum(x => x.DovizAlacak) ?? 0),
                        DovizBakiye = (temp.Where(x => (x.DovizHareketineIsle ?? false) && x.DovizID == dovizID).Sum(x => x.DovizBorc) ?? 0) -
                                       (temp.Where(x => (x.DovizHareketineIsle ?? false) && x.DovizID == dovizID).Sum(x => x.DovizAlacak) ?? 0),
                        DovizParaBirimi = request.CurrencyCode,
                        KayitTarihi = i.KayitTarihi,
                        KayitYapanKullanici = i.KayitYapanKullanici,
                        Aciklama1 = i.Aciklama1,
                        Aciklama2 = i.Aciklama2,
                        Aciklama3 = i.Aciklama3,
                        Aciklama4 = i.Aciklama4,
                        Aciklama5 = i.Aciklama5,
                        Aciklama6 = i.Aciklama6,
                        Adres = i.Adres,
                        TCKimlikNo = i.TCKimlikNo,
                        VadeGunu = i.VadeGunu,
                        VergiDairesi = i.VergiDairesi,
                        VergiNumarasi = i.VergiNumarasi,
                        FirmaTuru = i.FirmaTuru,
                        EMail = i.EMail,
                        Telefon1 = i.Telefon1,
                        Telefon2 = i.Telefon2,
                        Faks = i.Faks,
                        Il = i.Il,
                        Ilce = i.Ilce,
                        Bolge = i.Bolge,
                        PostaKodu = i.PostaKodu,
                        Ulke = i.Ulke,
                        CepTelefonu = i.CepTelefonu,
                        Alici = i.Alici,
                        Satici = i.Satici,
                        Personel = i.Personel,
                        Kilitli = i.Kilitli,
                        KilitAciklamasi = i.KilitAciklamasi,
                        Iskonto1 = i.Iskonto1 ?? 0,
                        ListeFiyat = i.ListeFiyat ?? 0,
                        GrupKodu1ID = i.GrupKodu1ID,
                        GrupKodu2ID = i.GrupKodu2ID,
                        GrupKodu3ID = i.GrupKodu3ID,
                        GrupKodu4ID = i.GrupKodu4ID,
                        GrupKodu5ID = i.GrupKodu5ID,
                        GrupKodu6ID = i.GrupKodu6ID,
                        GrupKodu1 = _context.GrupKodlari.FirstOrDefault(x => x.GrupKodID == i.GrupKodu1ID && x.Tur == "CariGrupKodu1").GrupKod,
                        GrupKodu2 = _context.GrupKodlari.FirstOrDefault(x => x.GrupKodID == i.GrupKodu2ID && x.Tur == "CariGrupKodu2").GrupKod,
                        GrupKodu3 = _context.GrupKodlari.FirstOrDefault(x => x.GrupKodID == i.GrupKodu3ID && x.Tur == "CariGrupKodu3").GrupKod,
                        GrupKodu4 = _context.GrupKodlari.FirstOrDefault(x => x.GrupKodID == i.GrupKodu4ID && x.Tur == "CariGrupKodu4").GrupKod,
                        GrupKodu5 = _context.GrupKodlari.FirstOrDefault(x => x.GrupKodID == i.GrupKodu5ID && x.Tur == "CariGrupKodu5").GrupKod,
                        GrupKodu6 = _context.GrupKodlari.FirstOrDefault(x => x.GrupKodID == i.GrupKodu6ID && x.Tur == "CariGrupKodu6").GrupKod,
                        DovizCinsi = _context.Dovizler.Where(x => x.DovizID == i.DovizID).Select(x => x.DovizKod).FirstOrDefault()
                    });

            // A null or empty StatusList applies no filter. A single value is compared by equality
            // and several by Contains; accounts with a null Durum are excluded either way.
            if (request.StatusList != null && request.StatusList.Any())
            {
                if (request.StatusList.Count == 1)
                {
                    var statusValue = request.StatusList[0];
                    cariQueryable = cariQueryable.Where(x => x.Durum.HasValue && x.Durum.Value == statusValue);
                }
                else
                {
                    cariQueryable = cariQueryable.Where(x => x.Durum.HasValue && request.StatusList.Contains(x.Durum.Value));
                }
            }

            if (!string.IsNullOrWhiteSpace(request.BalanceType))
            {
                // The test is against null, not empty, so an empty CurrencyCode still filters on
                // DovizBakiye, which is then built from DovizID 0. A positive balance means debit
                // ("Borç"/"B") and a negative one means credit ("Alacak"/"A"). Any other
                // BalanceType value adds no filter.
                if (request.CurrencyCode != null)
                {
                    if (request.BalanceType == "Borç" || request.BalanceType == "B")
                        cariQueryable = cariQueryable.Where(x => x.DovizBakiye > 0);
                    else if (request.BalanceType == "Alacak" || request.BalanceType == "A")
                        cariQueryable = cariQueryable.Where(x => x.DovizBakiye < 0);
                    else if (request.BalanceType == "Sıfır")
                        cariQueryable = cariQueryable.Where(x => x.DovizBakiye == 0 || x.DovizBakiye == null);
                }
                else
                {
                    if (request.BalanceType == "Borç" || request.BalanceType == "B")
                        cariQueryable = cariQueryable.Where(x => x.Bakiye > 0);
                    else if (request.BalanceType == "Alacak" || request.BalanceType == "A")
                        cariQueryable = cariQueryable.Where(x => x.Bakiye < 0);
                    else if (request.BalanceType == "Sıfır")
                        cariQueryable = cariQueryable.Where(x => x.Bakiye == 0 || x.Bakiye == null);
                }
            }

            // For SortColumn "Bakiye" and isAscDsc "asc" this gives "Bakiye asc", which is split
            // into column and direction below.
            var orderBy = request.SortColumn + " " + request.isAscDsc;
            if (request.CustomerListOpeningType == CustomerListOpeningType.MusteriListesi)
            {
                // Alanları kontrol et ve varsayılan olarak "CariID" kullan
                // ASC/DESC parametresini de kontrol et
                var validSortFields = new[] { "CariIsim", "Bakiye", "KayitTarihi", "CariID" };

                // OrderBy için alan ve sıralama türünü ayır
                var splitOrderBy = orderBy.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Exactly two tokens are required. A null SortColumn yields one token and a column
                // containing a space yields three, and both fall back to CariID.
                var orderByColumn = splitOrderBy.Length == 2 ? splitOrderBy[0] : null;

                //Güvenlik kontrolleri
                var finalOrderBy = !string.IsNullOrEmpty(orderByColumn) && validSortFields.Contains(orderByColumn, StringComparer.OrdinalIgnoreCase)
                                    ? orderByColumn : "CariID";
                // Any direction other than ASC, including a missing one, sorts descending.
                // Combined with the fallback, a bad request sorts by CariID descending.
                var isAscending = splitOrderBy.Length == 2 && splitOrderBy[1].Equals("ASC", StringComparison.OrdinalIgnoreCase);

                // Sorting on the requested column is added only for the MusteriListesi opening type;
                // other types are paged in CariID order. Where clauses composed after this keep the
                // ordering.
                cariQueryable = cariQueryable.OrderByDynamic(finalOrderBy, isAscending);
            }
            else
                cariQueryable = cariQueryable.OrderBy(x => x.CariID);

            // CustomerID and CustomerID2 are inclusive lower and upper bounds on CariID, and a
            // value of 0 means no bound.
            if (request.CustomerID.HasValue && request.CustomerID is not 0)
                cariQueryable = cariQueryable.Where(x => x.CariID >= request.CustomerID.Value);

            if (request.CustomerID2.HasValue && request.CustomerID2 is not 0)
                cariQueryable = cariQueryable.Where(x => x.CariID <= request.CustomerID2.Value);

            if (!string.IsNullOrWhiteSpace(request.CustomerName))
            {
                // Both the search text and CariIsim are lowered, so the substring match ignores
                // case.
                var loweredName = request.CustomerName.ToLower();
                cariQueryable = cariQueryable.Where(x => x.CariIsim != null && x.CariIsim.ToLower().Contains(loweredName));
            }

            if (request.IsAlici.HasValue)
                cariQueryable = cariQueryable.Where(x => x.Alici == request.IsAlici.Value);

            if (request.IsSatici.HasValue)
                cariQueryable = cariQueryable.Where(x => x.Satici == request.IsSatici.Value);

            if (request.IsPersonel.HasValue)
                cariQueryable = cariQueryable.Where(x => x.Personel == request.IsPersonel.Value);

            // Min, Max and ExcludeZeroBalance compare the foreign balance when a CurrencyCode is
            // given and the local one otherwise. They use the sums computed in the query, not the
            // dbo.CariBakiye value set later.
            if (request.MinBalance.HasValue)
                cariQueryable = cariQueryable.Where(x => (request.CurrencyCode != null ? x.DovizBakiye : x.Bakiye) >= request.MinBalance.Value);

            if (request.MaxBalance.HasValue)
                cariQueryable = cariQueryable.Where(x => (request.CurrencyCode != null ? x.DovizBakiye : x.Bakiye) <= request.MaxBalance.Value);

            if (request.ExcludeZeroBalance == true)
                cariQueryable = cariQueryable.Where(x => (request.CurrencyCode != null ? x.DovizBakiye : x.Bakiye) != 0);

            // Each group code filter matches the stored ID exactly, and a null request value
            // leaves that code unfiltered.
            if (request.GroupCode1ID != null)
                cariQueryable = cariQueryable.Where(x => x.GrupKodu1ID == request.GroupCode1ID);

            if (request.GroupCode2ID != null)
                cariQueryable = cariQueryable.Where(x => x.GrupKodu2ID == request.GroupCode2ID);

            if (request.GroupCode3ID != null)
                cariQueryable = cariQueryable.Where(x => x.GrupKodu3ID == request.GroupCode3ID);

            if (request.GroupCode4ID != null)
                cariQueryable = cariQueryable.Where(x => x.GrupKodu4ID == request.GroupCode4ID);

            if (request.GroupCode5ID != null)
                cariQueryable = cariQueryable.Where(x => x.GrupKodu5ID == request.GroupCode5ID);

            if (request.GroupCode6ID != null)
                cariQueryable = cariQueryable.Where(x => x.GrupKodu6ID == request.GroupCode6ID);

            // Counted after all filters, so TotalCount covers every matching account, not just the
            // page.
            var totalCount = await cariQueryable.CountAsync();
            var pageNumber = PageNumber == 0 ? 1 : PageNumber;
            var pageSize = PageSize;
            // Zero or one match gives one page; 45 matches with PageSize 20 give ceil(2.25) = 3
            // pages.
            var totalPages = totalCount <= 1 ? 1 : (int)Math.Ceiling((double)totalCount / pageSize);

            // Page 3 with size 20 skips 40 rows and takes rows 41 to 45.
            var cariler = await cariQueryable.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync();

            // Makes one extra database round trip per loaded account, and only for the rows on
            // this page.
            foreach (var car in cariler)
            {
                SqlParameter cariID = new SqlParameter("@CariID", car.CariID);

                // The account ID is passed as a SqlParameter rather than joined into the SQL text.
                var data = await _context.CariBakiye
                    .FromSqlRaw("Select dbo.CariBakiye(@CariID) Bakiye", cariID)
                    .ToListAsync();

                // The function's result replaces the Bakiye computed in the query, so the returned
                // balance can differ from the one the filters and sort used. When the function
                // returns no row, Bakiye is set to zero.
                if (data.Any())
                    car.Bakiye = (decimal)data.FirstOrDefault().Balance;
                else
                    car.Bakiye = decimal.Zero;
            }
            // The queries above run for every opening type, but only MusteriListesi and
            // EtkinlestirilmisSecime return the page. Any other type gets null Cariler and zeroed paging fields.
            if (request.CustomerListOpeningType == CustomerListOpeningType.MusteriListesi || request.CustomerListOpeningType == CustomerListOpeningType.EtkinlestirilmisSecime)
            {
                var result = new GetCustomerListResponse
                {
                    Cariler = cariler,
                    CustomerTransactionDto = null,
                    TotalPages = totalPages,
                    TotalCount = totalCount,
                    PageNumber = pageNumber,
                    PageSize = pageSize
                };
                return result;
            }
            else
            {
                var result = new GetCustomerListResponse
                {
                    Cariler = null,
                    CustomerTransactionDto = null,
                    TotalPages = 0,
                    TotalCount = 0,
                    PageNumber = 0,
                    PageSize = 0
                };
                return result;
            }
        }
        catch (Exception ex)
        {
            // Rethrows the same exception with its original stack trace.
            throw;
        }
    }
}
