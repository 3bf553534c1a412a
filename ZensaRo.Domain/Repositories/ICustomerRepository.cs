/*
 * Extends the generic repository for Cariler with id-based list lookups, deletions that reach
 * KasaHareketleri, BankaHareketleri and CariTaksitler, and paged customer and transaction listings
 * that share CustomerListFilter. It also declares a risk-limit check and route list access keyed
 * by user and day.
 */
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Domain.Repositories
{
    public interface ICustomerRepository : IGenericRepository<Cariler>
    {

        Task<List<CariBankaHesaplari>> GetByCariBankaHesaplariIdAsync(int id);

        Task<List<Cariler>> GetByCarilerIdAsync(int id);

        Task<List<CariOdemeNotlari>> GetByCariOdemenNotlariIdAsync(int id);

        Task<List<CariSiraliKayitNo>> GetCustomerOrderRecordIdAsync(int id);

        Task<List<CariBakiye>> GetCustomerBalanceIdAsync(int id);

        Task<List<CariHareketAciklama>> GetCustomerTransactionDescriptionAsync();

        Task<List<Cariler>> CheckCustomerLockedAsync(int id);

        Task<List<CariHareketleri>> GetCustomerTransactionParentIdAsync(int id);

        /// <summary>
        /// These Delete members return entity lists, unlike DeleteCustomerTransactionWithInvoiceID
        /// and DeleteRouteListesi, which return an int.
        /// </summary>
        Task<List<KasaHareketleri>> DeleteCaseTransaction(int id, string Tip);

        /// <summary>
        /// Same shape as DeleteCaseTransaction, but keyed by a string GuidID instead of an int id.
        /// </summary>
        Task<List<KasaHareketleri>> DeleteCaseTransactionWithGuid(string GuidID, string Tip);

        Task<List<BankaHareketleri>> DeleteBankTransaction(int id);

        Task<List<CariTaksitler>> UpdateCustomerInstallments(int ID, string SilenKullanici);


        /// <summary>
        /// Each paged member takes PageNumber and PageSize next to its key or filter and returns a
        /// response type rather than a bare list.
        /// </summary>
        Task<GetCustomerTransactionListResponse> GetCustomerTransactionsIdAsync(int id, int PageNumber, int PageSize);

        Task<GetCustomerListResponse> GetCustomerTransactionsFilterAsync(
        CustomerListFilter request,
        int PageNumber,
        int PageSize
        );

        Task<GetCustomerListResponse> GetCustomerTransactionOptinalFilterAsync(
        CustomerListFilter request,
        int PageNumber,
        int PageSize
        );

        /// <summary>
        /// The customer card list (Cariler with balances) for the MusteriListesi and EtkinlestirilmisSecime opening types.
        /// </summary>
        Task<GetCustomerListResponse> GetCustomerListAsync(CustomerListFilter request, int PageNumber, int PageSize);

        Task<List<CariDetay>> GetCustomerDetailAsync(string FisNo, string Tip);

        Task<CariRiskDto> CustomerRiskLimitControl(bool CariRiskAsimindaDurdur, bool CariRiskAsimindaUyar, decimal riskLimiti, decimal GenelToplam, int CariId);

        Task<int> DeleteCustomerTransactionWithInvoiceID(int InvoiceId, string Username, string invoicetype);
        Task<List<RouteListesi>> GetRouteListesi(string Kullanici, string Gun);
        Task<int> DeleteRouteListesi(string Kullanici, string Gun);
        /// <summary>
        /// Takes a whole list of ids, so callers can fetch many ids in one call instead of calling
        /// once per id.
        /// </summary>
        Task<List<StokHareketleriExtre>> GetStokHareketleriExtreIdAsync(List<int> ids);

    }
}
