/*
 * Reads and deletes banking records through the shared context: it counts and fetches banks,
 * accounts, branches and transactions, and handles cheque/promissory note data. LINQ lookups skip
 * rows whose Silindi flag is set. The bank transaction lookup and the raw SQL cheque note queries
 * have no such filter, except the operation query. The raw SQL pass values as SqlParameter objects
 * instead of putting them into the query text.
 */
using ZensaRo.Domain.Entities.Bank;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZensaRo.Persistence.Abstractions;
using ZensaRo.Domain.Repositories;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Persistence.Repositories
{
    public class BankRepository : GenericRepository<Bankalar>, IBankRepository
    {
        /// <summary>
        /// Every method in this class queries through this one context instance.
        /// </summary>
        private AppDbContext _context;

        public BankRepository(AppDbContext context) : base(context)
        {
            _context = context;
        }

        /*Bankaya ait hesap sayısı getirilir.*/
        public async Task<int?> GetBankAccountCountByParentIdAsync(int parentId)
        {
            // Soft-deleted accounts are not counted. CountAsync gives 0 when the bank has no
            // accounts, so the nullable result is never null here.
            int count = await _context.BankaHesaplar.Where(x => x.UstID == parentId && !x.Silindi).CountAsync();
            return count;
        }

        #region Get Metotları
        public async Task<Bankalar> GetByIdAsync(int id)
        {
            // Gives null when no bank has this ID or the bank is soft-deleted.
            var result = await _context.Bankalar.FirstOrDefaultAsync(x => x.ID == id && !x.Silindi);
            return result;
        }
        /*Bankaya ait işlem record'u IDsine gore getirilir.*/
        public async Task<BankaHareketleri> GetByBankTransactionIdAsync(int id)
        {
            // Unlike the other lookups, this one has no Silindi filter, so a soft-deleted
            // transaction is still returned.
            var result = await _context.BankaHareketleri.FirstOrDefaultAsync(x => x.ID == id);
            return result;
        }
        /*Banka Ismine gore banka record'u getirilir.*/
        public async Task<Bankalar> GetByBankNameAsync(string BankName)
        {
            var result = await _context.Bankalar.FirstOrDefaultAsync(x =>x.BankaAdi == BankName && !x.Silindi);
            return result;
        }
        /*Banka açılırken gerekli koşullara uygun hesap record'u varmı kontrolü yapılır.*/
        public async Task<BankaHesaplar> GetByBankAccountNameAsync(string Tip, string HesapKodu, string HesapNo, string IBAN)
        {
            // A record is returned only when all four values match exactly and the account is not
            // soft-deleted. Otherwise the result is null.
            var result = await _context.BankaHesaplar.FirstOrDefaultAsync(x => x.Tip == Tip &&
                                                                            x.HesapKodu == HesapKodu &&
                                                                            x.HesapNo == HesapNo &&
                                                                            x.IBAN == IBAN &&
                                                                            !x.Silindi
            );
            return result;
        }

        /*Hesaba ait olan Şube record'u getirilir*/
        public async Task<BankaSubeler> GetByBankBranchesAsync(string SubeKodu, string SubeAdi)
        {
            // Both the branch code and the branch name must match.
            var result = await _context.BankaSubeler.FirstOrDefaultAsync(x => x.SubeKodu == SubeKodu && x.SubeAdi == SubeAdi && !x.Silindi);
            return result;
        }

        #endregion
        public async Task<int> BankTransactionDelete(int RefNo, string Type)
        {
            SqlParameter[] Sql =
            {
                new SqlParameter("@RefNo",RefNo),
                new SqlParameter("@Tip",Type)
            };
            // The RefNo argument is a KasaHareketleriID. The subquery turns it into that cash
            // record's RefNo. If no cash record matches, the comparison is against NULL and
            // nothing is deleted. The method returns 1 whether or not any rows were removed.
            await _context.Database.ExecuteSqlRawAsync($"Delete From BankaHareketleri Where RefNo = (Select RefNo From KasaHareketleri Where KasaHareketleriID = @RefNo) and Tip = @Tip", Sql);
            return 1;
        }

        public async Task<List<Domain.Entities.Customer.CariHareketleri>> DeleteCheckBillCustomerTransaction(int id)
        {
            var param = new SqlParameter("@UstID", id);
            // The matching rows are read before the delete so the caller gets back the records
            // that were removed.
            var result = await _context.CariHareketleri.FromSqlRaw("select * From CariHareketleri Where UstID = @UstID and Baglanti = 'CekSenet'",param).ToListAsync();
            await _context.Database.ExecuteSqlRawAsync("DELETE From CariHareketleri Where UstID = @UstID and Baglanti = 'CekSenet'", param);
            return result;
        }

        public async Task<decimal> CheckNoteAmount(Int64 Id)
        {
            SqlParameter[] Sql =
            {
                new SqlParameter("@ID",Id)
            };

            // SUM returns one row even when no record matches, and then its value is NULL.
            var sqlQuery = $@"
       Select SUM(Tutar) as Tutar From CekSenet(NOLOCK) Where ID = @ID";
            var result = await _context.DonusVeri.FromSqlRaw(sqlQuery, Sql).FirstOrDefaultAsync();
            // If Tutar holds null, it becomes 0 here.
            decimal amount = Convert.ToDecimal(result.Tutar); ;
            return amount;
        }
        public async Task<List<Domain.Entities.Case.CekSenetIslemler>> GetByCheckNoteTransactionAsync(Int64 Id)
        {
            SqlParameter[] Sql =
            {
                new SqlParameter("@ID",Id)
            };
            // top(1) with this ordering picks the latest operation by IslemTarihi, and KayitTarihi
            // breaks ties. The list has zero or one item, and soft-deleted operations are left
            // out.
            var result = await _context.CekSenetIslemler.FromSqlRaw(@"Select top(1) * From CekSenetIslemler(NOLOCK) Where Silindi = 0 and CekSenetID = @ID Order By IslemTarihi desc, KayitTarihi desc", Sql).ToListAsync();
            return result;
        }
        public async Task<List<Domain.Entities.Case.CekSenet>> GetByCheckNoteAsync(Int64 Id)
        {
            SqlParameter[] Sql =
{
                new SqlParameter("@ID",Id)
            };
            // There is no Silindi filter, so a soft-deleted note is still returned.
            var result = await _context.CekSenet.FromSqlRaw(@"Select * From CekSenet (NOLOCK) Where  ID = @ID ", Sql).ToListAsync();
            return result;
        }
    }
}
