/*
 * Reads and changes customer account data through one shared AppDbContext, mostly with
 * parameterised raw SQL mapped onto query entity sets. Simple lookups return lists filtered by
 * account id, usually skipping soft-deleted rows. The transaction listings either load every row
 * and page in memory, or run several aggregate queries next to the list query to get a count and
 * opening balances. The delete helpers first read the rows they are about to remove and then
 * delete them, so callers get back what was removed. The risk check reads the stored balance and
 * compares it with a limit passed in by the caller.
 */
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Persistence.Repositories
{
    public partial class CustomerRepository : GenericRepository<Cariler>, ICustomerRepository
    {
        /// <summary>
        /// Context that every method uses. Both LINQ queries and FromSqlRaw/ExecuteSqlRawAsync
        /// statements run through it.
        /// </summary>
        private AppDbContext _appDbContext;

        /// <summary>
        /// Another part of the class names the same context _context.
        /// </summary>
        private AppDbContext _context => _appDbContext;

        public CustomerRepository(AppDbContext appDbContext) : base(appDbContext)
        {
            _appDbContext = appDbContext;
        }

        /// <summary>
        /// Returns matching account rows with soft-deleted ones (Silindi) left out, so a deleted id
        /// gives an empty list.
        /// </summary>
        public async Task<List<Cariler>> GetByCarilerIdAsync(int id)
        {
            return await _appDbContext.Cariler.Where(x => x.CariID == id && x.Silindi == false).ToListAsync();
        }
        /// <summary>
        /// Unlike the neighbouring lookups, this one has no Silindi filter, so it returns every
        /// bank account row for the id.
        /// </summary>
        public async Task<List<CariBankaHesaplari>> GetByCariBankaHesaplariIdAsync(int id)
        {
            return await _appDbContext.CariBankaHesaplari.Where(x => x.CariID == id).ToListAsync();
        }
        /// <summary>
        /// Payment notes for the account, leaving out soft-deleted notes.
        /// </summary>
        public async Task<List<CariOdemeNotlari>> GetByCariOdemenNotlariIdAsync(int id)
        {
            return await _appDbContext.CariOdemeNotlari.Where(x => x.CariID == id && x.Silindi == false).ToListAsync();
        }
        /// <summary>
        /// Finds the neighbours of an account for record navigation. Previous is the largest
        /// active, non-deleted CariID below the given one, and next is the smallest above it. If no
        /// such row exists, that column is NULL. If the given account is itself deleted or
        /// inactive, the outer WHERE drops it and the list is empty. Example: active ids 3, 7, 9
        /// and id 7 give previous 3 and next 9.
        /// </summary>
        public async Task<List<CariSiraliKayitNo>> GetCustomerOrderRecordIdAsync(int id)
        {
            var param = new SqlParameter("@CariID", id);

            return await _appDbContext.CariSiraliKayitNo.FromSqlRaw(@"
            SELECT
                (SELECT MAX(CariID)
                 FROM Cariler Prod1 (NOLOCK)
                 WHERE Prod1.CariID < Prod2.CariID AND Silindi = 0 AND Durum = 1) AS PreviousCariID,
                (SELECT MIN(CariID)
                 FROM Cariler Prod1 (NOLOCK)
                 WHERE Prod1.CariID > Prod2.CariID AND Silindi = 0 AND Durum = 1) AS NextCariID
            FROM Cariler Prod2 (NOLOCK)
            WHERE CariID = @CariID AND Silindi = 0 AND Durum = 1",

            param).ToListAsync();
        }
        /// <summary>
        /// Gets the balance from the database scalar function dbo.CariBakiye as a one-row,
        /// one-column result aliased Bakiye.
        /// </summary>
        public async Task<List<CariBakiye>> GetCustomerBalanceIdAsync(int id)
        {
            var param = new SqlParameter("@CariID", id);

            return await _appDbContext.CariBakiye.FromSqlRaw(@"Select dbo.CariBakiye(@CariID) Bakiye", param).ToListAsync();
        }
        /// <summary>
        /// Distinct descriptions over the non-deleted transactions of all accounts, not of one
        /// account.
        /// </summary>
        public async Task<List<CariHareketAciklama>> GetCustomerTransactionDescriptionAsync()
        {
            return await _appDbContext.CariHareketAciklama.FromSqlRaw(@"Select DISTINCT(Aciklama) Aciklama From CariHareketleri (NOLOCK) Where Silindi = 0").ToListAsync();
        }
        /// <summary>
        /// Returns the account only when it is locked. A NULL Kilitli counts as 0, so an empty list
        /// means the account is unlocked, deleted or absent.
        /// </summary>
        public async Task<List<Cariler>> CheckCustomerLockedAsync(int id)
        {
            var param = new SqlParameter("@CariID", id);

            return await _appDbContext.Cariler.FromSqlRaw(@"Select * From Cariler Where CariID = @CariID and Silindi = 0 and ISNULL(Kilitli,0) = 1", param).ToListAsync();
        }
        /// <summary>
        /// Child transactions whose UstID points at the given transaction. Deleted children are not
        /// filtered out.
        /// </summary>
        public async Task<List<CariHareketleri>> GetCustomerTransactionParentIdAsync(int id)
        {
            var param = new SqlParameter("@ID", id);

            return await _appDbContext.CariHareketleri.FromSqlRaw(@"SELECT * FROM CariHareketleri WHERE UstID=@ID", param).ToListAsync();
        }

        /// <summary>
        /// The select runs before the delete, because the same rows can't be read once they are
        /// gone. The returned list is the set of cash rows removed for this parent id and type.
        /// </summary>
        public async Task<List<KasaHareketleri>> DeleteCaseTransaction(int id, string Tip)
        {
            var parameters = new[]
            {
                new SqlParameter("@UstID", id),
                new SqlParameter("@Tip", Tip)
            };

            var result = await _appDbContext.KasaHareketleri.FromSqlRaw("select * From KasaHareketleri Where UstID = @UstID and Tip = @Tip",parameters).ToListAsync();
            await _appDbContext.Database.ExecuteSqlRawAsync(
                @"DELETE FROM KasaHareketleri WHERE  UstID = @UstID AND Tip = @Tip",
                parameters);

            return result;
        }
        /// <summary>
        /// Same read-then-delete pattern as above, but the rows are matched by GuidID instead of a
        /// parent id.
        /// </summary>
        public async Task<List<KasaHareketleri>> DeleteCaseTransactionWithGuid(string GuidID, string Tip)
        {
            var parameters = new[]
            {
                new SqlParameter("@GuidID", GuidID),
                new SqlParameter("@Tip", Tip)
            };
            // Any exception, whether thrown by the select or by the delete, becomes an empty list.
            // Callers therefore can't tell a failure from "nothing matched".
            try
            {
                var result = await _appDbContext.KasaHareketleri.FromSqlRaw("select * From KasaHareketleri Where GuidID = @GuidID and Tip = @Tip", parameters).ToListAsync();
                await _appDbContext.Database.ExecuteSqlRawAsync(
                    @"DELETE FROM KasaHareketleri WHERE GuidID = @GuidID AND Tip = @Tip",
                    parameters);

                return result;
            }
            catch (Exception)
            {
                return new List<KasaHareketleri>();
            }
        }
        /// <summary>
        /// The type is fixed to 'CH', so only bank rows of that type under the parent are read and
        /// then deleted.
        /// </summary>
        public async Task<List<BankaHareketleri>> DeleteBankTransaction(int id)
        {
            var param = new SqlParameter("@UstID", id);
            var result = await _appDbContext.BankaHareketleri.FromSqlRaw("select * From BankaHareketleri Where UstID = @UstID and Tip = 'CH'", param).ToListAsync();
            await _appDbContext.Database.ExecuteSqlRawAsync(@"DELETE From BankaHareketleri Where UstID = @UstID and Tip = 'CH'", param);

            return result;
        }
        /// <summary>
        /// Returns the installment rows whose UstID equals ID, read before the update runs. The
        /// update soft-deletes the 'Devir' installments whose FaturaID equals ID, stamping the
        /// deleting user and the server time from GETDATE().
        /// </summary>
        public async Task<List<CariTaksitler>> UpdateCustomerInstallments(int ID, string SilenKullanici)
        {
            var sql = @"
        Update CariTaksitler 
        set SilenKullanici = @SilenKullanici,
            Silindi = 1,
            SilinenTarih = GETDATE()
        where Tip = 'Devir' and FaturaID = @ID";
            var parameters = new[]
            {
                new SqlParameter("@ID", ID),
                new SqlParameter("@SilenKullanici", SilenKullanici)
            };
            var taksitParameters = new[] { new SqlParameter("@UstID", ID) };
            var result = await _appDbContext.CariTaksitler.FromSqlRaw("select * From CariTaksitler Where UstID = @UstID", taksitParameters).ToListAsync();
            // Runs after the select, so the returned rows still show their state before this
            // update.
            await _appDbContext.Database.ExecuteSqlRawAsync(sql, parameters);
            return result;
        }
        /// <summary>
        /// Lists one account's non-deleted transactions. Every row is loaded, then sorted and paged
        /// in memory.
        /// </summary>
        public async Task<GetCustomerTransactionListResponse> GetCustomerTransactionsIdAsync(int id, int PageNumber, int PageSize)
        {
            var param = new[] { new SqlParameter("@CariID", id) };
            // Branch name, currency code, salesperson name and GibBelgeNo come from correlated
            // subselects, so an unmatched id yields NULL. Bakiye and DovizBakiye are the constant
            // 0.0, so no running balance comes from this SQL. A NULL Kur comes back as 0.
            string query = " select  \r\n " +
                           "ROW_NUMBER() OVER (ORDER BY C1.Tarih desc,C1.KayitTarihi desc) Sira,\r\n\t   " +
                           "C1.[CariHareketleriID]\r\n      " +
                           ",(Select SubeAdi From Subeler S(NOLOCK) Where C1.SubeID = S.SubelerID ) SubeIsim\r\n      " +
                           ",C1.SubeID\r\n      " +
                           ",C1.[CariID]\r\n\t  " +
                           ",C.CariKod\r\n\t  " +
                           ",C.CariIsim\r\n\t  " +
                           ",C.Adres\r\n\t  " +
                           ",C.Il\r\n\t  " +
                           ",C.Ilce\r\n\t  " +
                           ",C.Telefon1\r\n\t  " +
                           ",C.CepTelefonu\r\n      " +
                           ",C1.[Tarih]\r\n      " +
                           ",C1.[VadeTarihi]\r\n      " +
                           ",C1.[FisNo]\r\n      " +
                           ",C1.[HareketTipi]\r\n      " +
                           ",C1.[BA]\r\n      " +
                           ",C1.[Borc] Borc\r\n      " +
                           ",C1.[Alacak] Alacak\r\n\t  " +
                           ",0.0 Bakiye\r\n      " +
                           ",C1.[DovizBorc] DovizBorc\r\n      " +
                           ",C1.[DovizAlacak] DovizAlacak\r\n      " +
                           ",0.0 DovizBakiye\r\n\t  " +
                           ",ISNULL(Kur,0) Kur\r\n      " +
                           ",C1.[Aciklama]\r\n\t  " +
                           ",C1.FaturaGrupKodu\r\n      " +
                           ",(Select DovizKod From Dovizler D(NOLOCK) Where D.DovizID = C1.[DovizID]) DovizKod\r\n      " +
                           ",(Select PlasiyerIsim From Plasiyerler P(NOLOCK) WHERE P.PlasiyerID = C1.[PlasiyerID]) PlasiyerIsim\r\n      " +
                           ",C1.[KayitTarihi]\r\n      " +
                           ",C1.[KayitYapanKullanici]\r\n      " +
                           ",C1.[DuzenlemeTarihi]\r\n      " +
                           ",C1.[DuzenlemeYapanKullanici]\r\n" +
                           "\t  ,C1.UstID\r\n\t  " +
                           ",(select GibBelgeNo from fatura where FaturaID = C1.UstID) as GibBelgeNo\r\n\t  " +
                           ",C1.Tip\r\n\t  " +
                           ",C1.RefNo\r\n\t  " +
                           ",C1.GuidID\r\n\t  " +
                           ",ISNULL(DovizHareketineIsle,0) DovizHareketlineIsle\r\n" +
                           "from CariHareketleri C1 (NOLOCK)\r\n" +
                           "Inner Join Cariler C(NOLOCK)\r\n" +
                           "On C1.CariID = C.CariID\r\n" +
                           "Where C1.Silindi = 0  and C1.CariID = @CariID ";
            var response = await _appDbContext.vw_CariHareketleri.FromSqlRaw(query, param).ToListAsync();

            var pageNumber = PageNumber;
            var pageSize = PageSize;

            // A count of 0 or 1 always reports one page. Otherwise the count is divided by the
            // page size and rounded up. Example: 45 rows at page size 20 gives ceil(2.25) = 3
            // pages.
            var totalPages = response.Count <=1 ? 1 : (int)Math.Ceiling((double)response.Count / (double)pageSize);
            // Sorts again in memory by Tarih, then KayitTarihi, both descending. PageNumber is
            // 1-based. Example: page 2 at size 20 skips 20 rows and takes the next 20.
            var cariHareketleri = response.OrderByDescending(x => x.Tarih).ThenByDescending(x => x.KayitTarihi).Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            return new GetCustomerTransactionListResponse()
            {
                vw_CariHareketleri = cariHareketleri,
                TotalPages = totalPages,
                TotalCount = response.Count,
                PageNumber = pageNumber,
                PageSize = pageSize
            };
        }
        /// <summary>
        /// Date-range transaction list over vw_CariHareketleri. Separate queries supply the total
        /// count and the local-currency and foreign-currency opening balances.
        /// </summary>
        public async Task<GetCustomerListResponse> GetCustomerTransactionsFilterAsync(CustomerListFilter request, int PageNumber, int PageSize)
        {
            // The dates are sent as values that span whole days: FirstDate begins at midnight and
            // LastDate ends at 23:59:59.999. This makes the range include every entry on the last
            // day.
            var param = new[]
            {
                new SqlParameter("@Page",PageNumber ),
                new SqlParameter("@PageSize",PageSize ),
                new SqlParameter("@FilterValue",request.Starts ),
                new SqlParameter("@FirstDate",request.FirstDate.Date ),
                new SqlParameter("@LastDate",System.Data.SqlDbType.DateTime2){Value = request.LastDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999) },
                 new SqlParameter("@CariKod",request.CariIsim ),
                 new SqlParameter("@HareketTipi",request.HareketTipi ),
                 new SqlParameter("@Item",request.Item ),
                 new SqlParameter("@KayitYapanKullanici",request.Kullanici )
            };

            // Matches CariKod, HareketTipi and Islem by substring. Besides rows entered by the
            // given user, it keeps rows entered under the fixed names
            // DEVIR/devir/entegrasyon/ENTEGRASYON, and it leaves out types KB and KC. The query
            // returns page @Page (from 1) of @PageSize rows, in the order Sira numbers them.
            var query = @"Select
 ROW_NUMBER() OVER (ORDER BY Tarih desc,KayitTarihi desc) Sira,
		  CariKod
	      ,CariID
          ,Tarih
          ,VadeTarihi
          ,FisNo
          ,HareketTipi
		  ,BA
          ,Borc Borc
          ,Alacak Alacak
		  ,DovizBorc DovizBorc
	      ,DovizAlacak DovizAlacak
          ,Kur
		  ,Aciklama
          ,FaturaGrupKodu
          ,DovizID
          ,KayitTarihi
		  ,KayitYapanKullanici
          ,DuzenlemeTarihi
          ,DuzenlemeYapanKullanici
          ,UstID
		  ,Islem
          ,Tip
          ,RefNo
          ,GuidID
          ,DovizHareketineIsle
          From vw_CariHareketleri (nolock)Where Tarih>=@FirstDate and Tarih<=@LastDate 
          and CariKod like '%'+@CariKod+'%' 
          and Silindi = 0 
          and HareketTipi like '%'+@HareketTipi+'%'
          and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici)
          and Islem like '%'+@Item+'%' 
          and Tip not in('KB','KC')
          order by Tarih desc,KayitTarihi desc offset (@Page-1)*@PageSize rows fetch next @PageSize rows only";
            // The count applies the same conditions as the list query, and it
            // is what TotalCount and TotalPages are based on.
            var count = $"Select Count(*) From vw_CariHareketleri Where Silindi = 0  and Tarih>=@FirstDate and Tarih<=@LastDate and CariKod like '%'+@CariKod+'%' and HareketTipi like '%'+@HareketTipi+'%' and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici) and Islem like '%'+@Item+'%' and Tip not in('KB','KC')";
            // Opening foreign-currency balance is debits minus credits before @FirstDate for an
            // exact CariKod match. ISNULL turns an empty sum into 0.
            var DovizBakiye = $"select isnull(sum(DovizBorc),0)-isnull(sum(DovizAlacak),0) DovizBakiye  from vw_CariHareketleri where CariKod  = @CariKod and Tarih <@FirstDate  and Silindi = 0  and Islem like '%'+@Item+'%' and Tip !='KB' and Tip !='KC' and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici)";
            // Opening local-currency balance, built the same way. Example: 1,000 debit and 400
            // credit before the start date give 600.
            var TLBakiye = $"select isnull(sum(Borc),0) -isnull(sum(Alacak),0) Bakiye  from vw_CariHareketleri where CariKod =  @CariKod and Tarih <@FirstDate and Silindi = 0  and Islem like '%'+@Item+'%' and Tip !='KB' and Tip !='KC' and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici)";
            var TlBakiye = await _appDbContext.TlBakiyeSonucu.FromSqlRaw(TLBakiye, param).ToListAsync();
            var DvzBakiye= await _appDbContext.DovizBakiyeSonucu.FromSqlRaw(DovizBakiye, param).ToListAsync();
            var cnt = await _appDbContext.CustomerListCounter.FromSqlRaw(count, param).ToListAsync();
            var subData = await _appDbContext.CustomerList.FromSqlRaw(query, param).ToListAsync();
            // Aggregate queries always return exactly one row, so FirstOrDefault here finds a row.
            // A PageSize of Int16.MaxValue (32767) means "everything" and reports one page.
            // Otherwise pages are rounded up, for example 101 rows at size 50 give 3.
            var result = new GetCustomerListResponse()
            {
                CustomerTransactionDto = subData,
                TotalPages = PageSize == Int16.MaxValue ? 1 : (int)Math.Ceiling(cnt.FirstOrDefault().TotalCount / (double)PageSize),
                TotalCount = cnt.FirstOrDefault().TotalCount,
                PageNumber = PageNumber,
                PageSize = PageSize,
                TlBakiye= TlBakiye.FirstOrDefault().Bakiye,
                DovizBakiye= DvzBakiye.FirstOrDefault().DovizBakiye
            };
            return result;
        }
        /// <summary>
        /// Same listing as the date-range version but with no date conditions at all.
        /// </summary>
        public async Task<GetCustomerListResponse> GetCustomerTransactionOptinalFilterAsync(CustomerListFilter request, int PageNumber, int PageSize)
        {
            // The callers name the account by CustomerID; CariKod is matched by its code. Filters
            // left unset go as empty text (every parameter needs a value).
            var cariKod = request.CustomerID > 0 ? await _appDbContext.Cariler.Where(x => x.CariID == request.CustomerID).Select(x => x.CariKod).FirstOrDefaultAsync() : null;
            var param = new[]
            {
                new SqlParameter("@Page",PageNumber ),
                new SqlParameter("@PageSize",PageSize ),
                new SqlParameter("@FilterValue",request.Starts ?? "" ),
                new SqlParameter("@CariKod",cariKod ?? "" ),
                 new SqlParameter("@HareketTipi",request.HareketTipi ?? "" ),
                 new SqlParameter("@Item",request.Item ?? "" ),
                 new SqlParameter("@KayitYapanKullanici",request.Kullanici ?? "" )
            };

            // Applies the same filters as the date-range query, apart from the date bounds.
            var query = @"Select ROW_NUMBER() OVER (ORDER BY Tarih desc,KayitTarihi desc) Sira,
		  CariKod
	      ,CariID
          ,Tarih
          ,VadeTarihi
          ,FisNo
          ,HareketTipi
		  ,BA
          ,Borc Borc
          ,Alacak Alacak
		  ,DovizBorc DovizBorc
	      ,DovizAlacak DovizAlacak
          ,Kur
		  ,Aciklama
          ,FaturaGrupKodu
          ,DovizID
          ,KayitTarihi
		  ,KayitYapanKullanici
          ,DuzenlemeTarihi
          ,DuzenlemeYapanKullanici
          ,UstID
		  ,Islem
          ,Tip
          ,RefNo
          ,GuidID
          ,DovizHareketineIsle
          From vw_CariHareketleri (nolock)Where Silindi = 0  
          and CariKod like '%'+@CariKod+'%'
          and HareketTipi like '%'+@HareketTipi+'%'
          and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici)
          and Islem like '%'+@Item+'%' and Tip not in('KB','KC')";
            // The count again applies the same conditions as the list query.
            var count = $"Select Count(*) From vw_CariHareketleri Where Silindi = 0 and CariKod like '%'+@CariKod+'%' and HareketTipi like '%'+@HareketTipi+'%' and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici) and Islem like '%'+@Item+'%' and Tip not in('KB','KC')";
            // With no date bound and a LIKE match on CariKod, this is the full balance of every
            // matching account, not an opening balance.
            var TLBakiye = "select isnull(sum(Borc),0) -isnull(sum(Alacak),0) Bakiye from vw_CariHareketleri where CariKod  like '%'+@CariKod+'%' and Silindi = 0  and Islem like '%'+@Item+'%' and Tip !='KB' and Tip !='KC' and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici)";
            var DovizBakiye = "select isnull(sum(DovizBorc),0) -isnull(sum(DovizAlacak),0) DovizBakiye from vw_CariHareketleri where CariKod  like '%'+@CariKod+'%' and Silindi = 0  and Islem like '%'+@Item+'%' and Tip !='KB' and Tip !='KC' and KayitYapanKullanici in('DEVIR','devir','entegrasyon','ENTEGRASYON', @KayitYapanKullanici)";
            var cnt = await _appDbContext.CustomerListCounter.FromSqlRaw(count, param).ToListAsync();
            var subData = await _appDbContext.CustomerList.FromSqlRaw(query, param).ToListAsync();
            var TlBakiye = await _appDbContext.TlBakiyeSonucu.FromSqlRaw(TLBakiye, param).ToListAsync();
            var DovizBakiye1 = await _appDbContext.DovizBakiyeSonucu.FromSqlRaw(DovizBakiye, param).ToListAsync();
            // Page count, count and balances are read from single-row aggregates, as in the
            // date-range version.
            var result = new GetCustomerListResponse()
            {
                CustomerTransactionDto = subData,
                TotalPages = PageSize == Int16.MaxValue ? 1 : (int)Math.Ceiling(cnt.FirstOrDefault().TotalCount / (double)PageSize),
                TotalCount = cnt.FirstOrDefault().TotalCount,
                PageNumber = PageNumber,
                PageSize = PageSize,
                TlBakiye = TlBakiye.FirstOrDefault().Bakiye,
                DovizBakiye= DovizBakiye1.FirstOrDefault().DovizBakiye
            };
            return result;
        }
        /// <summary>
        /// Returns the stock lines behind a document number. Tip "SR" means service records, and
        /// any other value is treated as an invoice type.
        /// </summary>
        public async Task<List<CariDetay>> GetCustomerDetailAsync(string FisNo, string Tip)
        {
            // Service branch: takes the non-deleted lines whose UstID is the ID of any non-deleted
            // service record with that FisNumarasi.
            if (Tip == "SR")
            {
                var params1 = new[]
                {
                    new SqlParameter("@FaturaNo", FisNo)
                };


                return await _appDbContext.CariDetay.FromSqlRaw(@"
          select SH.UstID,SH.Tip,
	 	          SH.StokIsim,
                  (Select StokKod from Stoklar where StokID = SH.StokID) as StokKodu,
	     	      SH.TemelMiktar Miktar,
		          SH.Fiyat,
                  SH.Aciklama1,
                  SH.Aciklama2,
                  SH.Aciklama3,
                  SH.Aciklama4,
		          SH.Kdv,
		          SH.KdvDahil,
                  ISNULL(SH.IndirimliTutar,0) IndirimliTutar,
		          ISNULL(SH.IndirimTutari,0) IndirimTutari,
		          SH.KdvTutari,
                  SH.KdvsizIndirimliBirimFiyat
		          From StokHareketleri SH(NOLOCK)
		          Where SH.Silindi = 0
			      and UstID IN 
				  (select 
					SR.ID
					from ServisKayitlari SR(NOLOCK)
					Where SR.Silindi = 0
					and SR.FisNumarasi = @FaturaNo)", params1).ToListAsync();
            }
            else
            {
                // The type is passed on as the invoice's FaturaTuru.
                var params1 = new[]
                {
                    new SqlParameter("@FaturaNo", FisNo),
                    new SqlParameter("@Tur", Tip)
                };
                // Takes lines of every non-deleted invoice that has this number and type, keeping
                // only the listed line types. Two matching invoices would have their lines merged.
                return await _appDbContext.CariDetay.FromSqlRaw(@"
            select SH.UstID,SH.Tip,
		  SH.StokIsim,
		  SH.TemelMiktar Miktar,
		  SH.Fiyat,
          (Select StokKod from Stoklar where StokID = SH.StokID) as StokKodu,
		  SH.Kdv,
          SH.Aciklama1,
          SH.Aciklama2,
          SH.Aciklama3,
          SH.Aciklama4,
		  SH.KdvDahil,
          ISNULL(SH.IndirimliTutar,0) IndirimliTutar,
		  ISNULL(SH.IndirimTutari,0) IndirimTutari,
		  SH.KdvTutari,
          SH.KdvsizIndirimliBirimFiyat
		  From StokHareketleri SH(NOLOCK)
		  Where SH.Silindi = 0
			and UstID IN 
				(select 
					F.FaturaID
					from Fatura F(NOLOCK)
					Where F.Silindi = 0
					and F.FaturaNo = @FaturaNo
			 		and F.FaturaTuru = @Tur)
			    and Tip IN ('SI','SF','AI','AF','MF','SO','MO')", params1).ToListAsync();
            }
        }
        /// <summary>
        /// Checks the stored balance against a risk limit. The stop flag wins over the warn flag
        /// when both are set. With neither flag set, no query runs and an empty CariRiskDto is
        /// returned.
        /// </summary>
        public async Task<CariRiskDto> CustomerRiskLimitControl(bool CariRiskAsimindaDurdur, bool CariRiskAsimindaUyar, decimal riskLimiti, decimal GenelToplam, int CariId)
        {
            // Both values come from GenelToplam, so tutar - ilkTutar is zero and the comparison
            // below reduces to balance > riskLimiti.
            var ilkTutar = Convert.ToDecimal(GenelToplam);
            var tutar = Convert.ToDecimal(GenelToplam);
            // Stop mode: an account over the limit gets back a CariRiskDto with Durdur = true.
            if (CariRiskAsimindaDurdur)
            {
                var param = new[]
            {
                new SqlParameter("@CariID", CariId)
            };
                var data = await _appDbContext.CariRiskDto.FromSqlRaw(@" Select dbo.CariBakiye(CariID) Bakiye,RiskAciklama, 0 as Durdur from Cariler (NOLOCK) Where CariID = @CariID ", param).ToListAsync();
                // Reads the single account row; Bakiye comes from dbo.CariBakiye and RiskAciklama
                // comes from the account.
                var totalAmount = Convert.ToDecimal(data.FirstOrDefault().Bakiye);
                // Example: balance 12,000 against limit 10,000 gives 12,000 + 0 > 10,000, so the
                // operation is stopped. The {0:N2} format shows the limit with two decimals and
                // group separators of the current culture.
                if ((totalAmount + (tutar - ilkTutar)) > riskLimiti)
                {
                    return new CariRiskDto { Bakiye = totalAmount, RiskAciklama = "Uyarı! Risk limiti aşımı(Limit:" + string.Format("{0:N2}", riskLimiti) + "). İşleminiz durduruldu.\nRisk Açıklama:" + Convert.ToString(data.FirstOrDefault().RiskAciklama) + "Maksimum Stok Uyarısı", Durdur = true };
                }
            }
            else if (CariRiskAsimindaUyar)
            {
                // Warn mode runs the same query and comparison as stop mode.
                var param = new[]
            {
                new SqlParameter("@CariID", CariId)
            };
                var data = await _appDbContext.CariRiskDto.FromSqlRaw(@" Select dbo.CariBakiye(CariID) Bakiye,RiskAciklama, 0 as Durdur from Cariler (NOLOCK) Where CariID = @CariID ", param).ToListAsync();
                var totalAmount = Convert.ToDecimal(data.FirstOrDefault().Bakiye);
                // On breach the message says the operation continues, and Durdur is false.
                if ((totalAmount + (tutar - ilkTutar)) > riskLimiti)
                {
                    return new CariRiskDto { Bakiye = totalAmount, RiskAciklama = "Uyarı! Risk limiti aşımı(Limit:" + string.Format("{0:N2}", riskLimiti) + "). İşleminiz devam edecektir.\nRisk Açıklama:" + Convert.ToString(data.FirstOrDefault().RiskAciklama) + "Maksimum Stok Uyarısı", Durdur = false };
                }
            }

            // Reached when no flag is set or the balance is within the limit. Callers get default
            // values, so Durdur is false.
            return new CariRiskDto();
        }
    }
}
