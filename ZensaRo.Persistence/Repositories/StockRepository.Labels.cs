/*
 * Returns one page of stock items for label printing. It starts from the vw_Stoklar view and
 * projects each row with optional group code names and purchase and sale price lists, each fetched
 * by a correlated subquery. It then group-joins stock movement rows, maps each row into a Stoklar,
 * applies the request filters, counts, optionally sorts, and takes one page. All of these steps
 * only compose an IQueryable, so the database runs just CountAsync and ToListAsync, and both use
 * the same filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using ZensaRo.Persistence.Extensions;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Persistence.Repositories
{
	public partial class StockRepository : GenericRepository<Stoklar>, IStockRepository
	{
		public async Task<GetStockLabelsPrintingListResponse> GetStockLabelsPrinting(StockLabelsPrintingFilter request, int PageNumber, int PageSize)
		{
            // A new value is made on every call, so this condition drops a row only if its StokKod
            // contains this exact string.
            string neverMatchGuid = Guid.NewGuid().ToString();

            IQueryable<vw_Stoklar> temp = context.vw_Stoklar
                .Where(x => !x.StokKod.Contains(neverMatchGuid));


            // Each group code name needs both the ID and the matching Tur kind, and comes back
            // null when nothing matches. Prices keep only rows whose unit equals the item's
            // OlcuBirimi, with type "A" for purchase and "S" for sale, in Sira order. When
            // GetGroupCodes or GetPrices is false, the names are empty strings and the lists are
            // empty, and no subquery runs.
            var queryTemp = temp.Select(x => new
			{
			 	Stok = x,
                GrupKod1 = request.GetGroupCodes
				? context.GrupKodlari
                    .Where(g => g.GrupKodID == x.GrupKodu1ID && g.Tur == "GrupKodu1")
                    .Select(g => g.GrupKod).FirstOrDefault()
				: "",
                GrupKod2 = request.GetGroupCodes
				? context.GrupKodlari
                    .Where(g => g.GrupKodID == x.GrupKodu2ID && g.Tur == "GrupKodu2")
                    .Select(g => g.GrupKod).FirstOrDefault()
				: "",
                GrupKod3 = request.GetGroupCodes
				? context.GrupKodlari
                    .Where(g => g.GrupKodID == x.GrupKodu3ID && g.Tur == "GrupKodu3")
                    .Select(g => g.GrupKod).FirstOrDefault()
				: "",
                GrupKod4 = request.GetGroupCodes
				? context.GrupKodlari
                    .Where(g => g.GrupKodID == x.GrupKodu4ID && g.Tur == "GrupKodu4")
                    .Select(g => g.GrupKod).FirstOrDefault()
				: "",
                GrupKod5 = request.GetGroupCodes
				? context.GrupKodlari
                    .Where(g => g.GrupKodID == x.GrupKodu5ID && g.Tur == "GrupKodu5")
                    .Select(g => g.GrupKod).FirstOrDefault()
				: "",
                GrupKod6 = request.GetGroupCodes
				? context.GrupKodlari
                    .Where(g => g.GrupKodID == x.GrupKodu6ID && g.Tur == "GrupKodu6")
                    .Select(g => g.GrupKod).FirstOrDefault()
				: "",
                AlisFiyatlar = request.GetPrices
				? context.StokFiyatlar
					.Where(f => f.StokID == x.StokID && f.Tip == "A" && f.BirimKodu == x.OlcuBirimi)
					.OrderBy(f => f.Sira).Select(f => f.Fiyat).ToList()
				: new List<decimal?>(),
                SatisFiyatlar = request.GetPrices
				? context.StokFiyatlar
					.Where(f => f.StokID == x.StokID && f.Tip == "S" && f.BirimKodu == x.OlcuBirimi)
					.OrderBy(f => f.Sira).Select(f => f.Fiyat).ToList()
				: new List<decimal?>()
				
			});



			// Only movement rows with GC equal to "C" take part in the join below.
			var toplamUrun = context.vw_StokHareketListesi.Where(y => y.GC == "C");
            
            // GroupJoin yields exactly one result per stock item, however many movement rows match
            // its StokID. Each price slot takes its position in the ordered list, and a missing or
            // null entry becomes 0. For example, purchase prices [10, 12, 15] give AlisFiyat1 to 3
            // as 10, 12 and 15, and AlisFiyat4 as 0.
            var query = queryTemp.GroupJoin(toplamUrun,
                s => s.Stok.StokID,
                k => k.StokID,
                (s,temp) => new Stoklar
			{
				StokID = s.Stok.StokID.Value,
				Durumu = s.Stok.Durumu,
				KayitTarihi = s.Stok.KayitTarihi,
				StokKod = s.Stok.StokKod,
				StokIsim = s.Stok.StokIsim,
				Barkod = s.Stok.Barkod,
				OlcuBirimi = s.Stok.OlcuBirimi,
				Bakiye = s.Stok.Bakiye,
				Aciklama1 = s.Stok.Aciklama1,
				Aciklama2 = s.Stok.Aciklama2,
				Aciklama3 = s.Stok.Aciklama3,
				Aciklama4 = s.Stok.Aciklama4,
				VadeGunu = s.Stok.VadeGunu,
				CikistaSeriKullan = s.Stok.CikistaSeriKullan,
				GiristeSeriKullan = s.Stok.GiristeSeriKullan,
				DuzenlemeTarihi = s.Stok.DuzenlemeTarihi,
				DuzenlemeYapanKullanici = s.Stok.DuzenlemeYapanKullanici,
				EksiBakiyeUyarisi = s.Stok.EksiBakiyeUyarisi,
				EksiBakiyedeIslemiDurdur = s.Stok.EksiBakiyedeIslemiDurdur,
				LimitUyarisi = s.Stok.LimitUyarisi,
				LimitDisindaIslemiDurdur = s.Stok.LimitDisindaIslemiDurdur,
				MinimumStok = s.Stok.MinimumStok,
				MaxsimumStok = s.Stok.MaxsimumStok,
				KdvAlis = s.Stok.KdvAlis,
				KdvSatis = s.Stok.KdvSatis,
				Oiv = s.Stok.Oiv,
				Otv = s.Stok.Otv,
				OtvFiyat = s.Stok.OtvFiyat,
				StokKilitle = s.Stok.StokKilitle,
				TeraziUrunu = s.Stok.TeraziUrunu,
				SeriOnDeger = s.Stok.SeriOnDeger,
				Silindi = s.Stok.Silindi,
				SilenKullanici = s.Stok.SilenKullanici,
				SilinenTarih = s.Stok.SilinenTarih,
				Hizmet = s.Stok.Hizmet,
				KayitYapanKullanici = s.Stok.KayitYapanKullanici,
				TevkifatPay = s.Stok.TevkifatPay,
				TevkifatPayda = s.Stok.TevkifatPayda,
				UreticiKodu = s.Stok.UreticiKodu,
				GrupKodu1ID = s.Stok.GrupKodu1ID,
				GrupKodu2ID = s.Stok.GrupKodu2ID,
				GrupKodu3ID = s.Stok.GrupKodu3ID,
				GrupKodu4ID = s.Stok.GrupKodu4ID,
				GrupKodu5ID = s.Stok.GrupKodu5ID,
				GrupKodu6ID = s.Stok.GrupKodu6ID,
				MarkaID = s.Stok.MarkaID,
				ModelID = s.Stok.ModelID,
				AlisFiyat1 = (decimal?)(s.AlisFiyatlar.ElementAtOrDefault(0) ?? new decimal(0)),
				AlisFiyat2 = (decimal?)(s.AlisFiyatlar.ElementAtOrDefault(1) ?? new decimal(0)),
				AlisFiyat3 = (decimal?)(s.AlisFiyatlar.ElementAtOrDefault(2) ?? new decimal(0)),
				AlisFiyat4 = (decimal?)(s.AlisFiyatlar.ElementAtOrDefault(3) ?? new decimal(0)),
				SatisFiyat1 = (decimal?)(s.SatisFiyatlar.ElementAtOrDefault(0) ?? new decimal(0)),
				SatisFiyat2 = (decimal?)(s.SatisFiyatlar.ElementAtOrDefault(1) ?? new decimal(0)),
				SatisFiyat3 = (decimal?)(s.SatisFiyatlar.ElementAtOrDefault(2) ?? new decimal(0)),
				SatisFiyat4 = (decimal?)(s.SatisFiyatlar.ElementAtOrDefault(3) ?? new decimal(0)),
				GrupKodu1 = s.GrupKod1,
				GrupKodu2 = s.GrupKod2,
				GrupKodu3 = s.GrupKod3,
				GrupKodu4 = s.GrupKod4,
				GrupKodu5 = s.GrupKod5,
				GrupKodu6 = s.GrupKod6,
				Gun = 0
				
				
			}).AsQueryable();

			// Page numbers of zero or below become 1. The page size is used exactly as given.
			int currentPageIndex = PageNumber <= 0 ? 1 : PageNumber;
			int currentPageSize = PageSize;

			// Each filter is applied only when its value is given, and all filters combine with
			// AND. A null or empty list means no filter, and once a status filter is set, items
			// with a null Durumu are dropped.
			if (request.Status != null && request.Status.Any())
			{
				query = query.Where(x => x.Durumu.HasValue && request.Status.Contains(x.Durumu.Value));
			}
			if (!string.IsNullOrWhiteSpace(request.StockCodeStart))
			{
				// The start and end codes form an inclusive range compared as strings, not
				// numbers. For example, with start "A100" and end "A200", "A150" is kept and "A2"
				// is not.
				query = query.Where(x => string.Compare(x.StokKod, request.StockCodeStart) >= 0);
			}
			if (!string.IsNullOrWhiteSpace(request.StockCodeEnd))
			{
				query = query.Where(x => string.Compare(x.StokKod, request.StockCodeEnd) <= 0);
			}
			if (!string.IsNullOrWhiteSpace(request.StockName))
			{
				// Both sides are lowercased, so the name matches as a substring regardless of
				// case.
				string stockNameLower = request.StockName.ToLower();
				query = query.Where(x => x.StokIsim != null && x.StokIsim.ToLower().Contains(stockNameLower));
			}
			if (!string.IsNullOrWhiteSpace(request.Barcode))
			{
				// The barcode must match exactly. There is no partial or case-folded match here.
				query = query.Where(x => x.Barkod == request.Barcode);
			}
			// Each group filter keeps only items whose ID is set and appears in the requested
			// list. Items with a null ID are dropped.
			if (request.Group1Ids != null && request.Group1Ids.Any())
			{
				query = query.Where(x => x.GrupKodu1ID.HasValue && request.Group1Ids.Contains(x.GrupKodu1ID.Value));
			}
			if (request.Group2Ids != null && request.Group2Ids.Any())
			{
				query = query.Where(x => x.GrupKodu2ID.HasValue && request.Group2Ids.Contains(x.GrupKodu2ID.Value));
			}
			if (request.Group3Ids != null && request.Group3Ids.Any())
			{
				query = query.Where(x => x.GrupKodu3ID.HasValue && request.Group3Ids.Contains(x.GrupKodu3ID.Value));
			}
			if (request.Group4Ids != null && request.Group4Ids.Any())
			{
				query = query.Where(x => x.GrupKodu4ID.HasValue && request.Group4Ids.Contains(x.GrupKodu4ID.Value));
			}
			if (request.Group5Ids != null && request.Group5Ids.Any())
			{
				query = query.Where(x => x.GrupKodu5ID.HasValue && request.Group5Ids.Contains(x.GrupKodu5ID.Value));
			}
			if (request.Group6Ids != null && request.Group6Ids.Any())
			{
				query = query.Where(x => x.GrupKodu6ID.HasValue && request.Group6Ids.Contains(x.GrupKodu6ID.Value));
			}
			if (request.BrandIds != null && request.BrandIds.Any())
			{
				query = query.Where(x => x.MarkaID.HasValue && request.BrandIds.Contains(x.MarkaID.Value));
			}
			if (request.ModelIds != null && request.ModelIds.Any())
			{
				query = query.Where(x => x.ModelID.HasValue && request.ModelIds.Contains(x.ModelID.Value));
			}

			// The count uses every filter but comes before paging, so it covers all matching
			// items. For example, 45 items with a page size of 20 give 3 total pages.
			int totalCount = await query.CountAsync();
			int totalPages = (int)Math.Ceiling(totalCount / (double)currentPageSize);

            // The column name and direction are joined by a space, then split with empty entries
            // removed. Sorting happens only when exactly two tokens remain, so a missing part or a
            // column name containing a space leaves the order as it is. Any direction other than
            // ASC, in any case, sorts descending.
            string[] sortArr = (request.SortColumn + " " + request.isAscDsc).Split(' ', StringSplitOptions.RemoveEmptyEntries);

            if (sortArr.Length == 2)
            {
                string columnName = sortArr[0];
                bool isAsc = string.Equals(sortArr[1], "ASC", StringComparison.OrdinalIgnoreCase);
                query = query.OrderByDynamic(columnName, isAsc);
			}

			// Page 3 with a size of 20 skips 40 rows and takes the next 20. Without a sort, the
			// row order across pages is up to the database.
			List<Stoklar> data = await query
				.Skip((currentPageIndex - 1) * currentPageSize)
				.Take(currentPageSize)
				.ToListAsync();

			// The response returns the page number after the fix-up above, not the raw request
			// value.
			return new GetStockLabelsPrintingListResponse
			{
				Stoklar = data,
				TotalCount = totalCount,
				TotalPages = totalPages,
				PageNumber = currentPageIndex,
				PageSize = currentPageSize
			};
		}
	}
}
