/*
 * Extends the generic repository for Bankalar with lookups by id or name and with BankaHesaplar
 * and BankaSubeler searches over several keys. It also declares deletions and reads keyed by a
 * reference number or a long id, which return entities, lists, counts or amounts.
 */
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Customer;

namespace ZensaRo.Domain.Repositories
{
    public interface IBankRepository : IGenericRepository<Bankalar>
    {
        /// <summary>
        /// The result is int?, so callers must allow for null.
        /// </summary>
        Task<int?> GetBankAccountCountByParentIdAsync(int parentId);
        Task<Bankalar> GetByIdAsync(int id);
        Task<BankaHareketleri> GetByBankTransactionIdAsync(int id);
        Task<Bankalar> GetByBankNameAsync(string BankName);

        Task<BankaHesaplar> GetByBankAccountNameAsync(string Tip, string HesapKodu, string HesapNo, string IBAN);
        Task<BankaSubeler> GetByBankBranchesAsync(string SubeKodu, string SubeAdi);
        Task<int> BankTransactionDelete(int RefNo, string Type);
        Task<List<CariHareketleri>> DeleteCheckBillCustomerTransaction(int RefNo);


        Task<decimal> CheckNoteAmount(long Id);

        Task<List<CekSenetIslemler>> GetByCheckNoteTransactionAsync(long Id);

        Task<List<CekSenet>> GetByCheckNoteAsync(long Id);
    }
}
