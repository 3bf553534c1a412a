/*
 * Extends the generic repository for Fatura with document-number counters and return lookups. It
 * adds deletions of the records tied to an invoice, inserts and updates run after an invoice is
 * saved, and paged listings. Most deletions return an int and are keyed by FaturaID, with some
 * also offered by document number.
 */
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using Sayaclar = ZensaRo.Application.Models.Invoice.Entity.Sayaclar;

namespace ZensaRo.Domain.Repositories
{
    public interface IInvoiceRepository : IGenericRepository<Fatura>
    {
        Task<List<Sayaclar>> GetByDocumentNoCounterIdAsync(string Type);

        Task<Sayaclar> UpdateByDocumentNoCounterAsync(string Type, string DocumentNumber);

        Task<List<FaturaIadeBilgileri>> InvoiceReturnInformation(int FaturaID);

        Task<int> AppointmentsDelete(int FaturaID, string Type);

        /// <summary>
        /// Keyed by belgeNo instead of FaturaID; the warehouse-exit and stock-transaction deletions
        /// come in the same two forms.
        /// </summary>
        Task<int> AppointmentsDeleteByBelgeNo(string belgeNo, string Type);

        Task<int> DeleteTheWarehouseExitRecord(int FaturaID);

        Task<int> DeleteTheWarehouseExitRecordByBelgeNo(string belgeNo);

        Task<int> DeleteTheStockTransactionRecord(int FaturaID);

        Task<int> DeleteTheStockTransactionRecordByBelgeNo(string belgeNo);

        Task<int> DeleteInvoiceAdditionalDeductions(int FaturaID);

        Task<int> AddRefundInvoice(int faturaID, string faturaNo, DateTime faturaTarihi);

        Task<int> UpdateTheStockTransactionRecordAfterInvoiceRecord(string BaglantiBelgeNo, string FaturaNo);


        Task<int> UpdateTheCoonectionRecordAfterInvoiceRecord(string BaglantiTuru, string BaglantiTipi, string BaglantiNo, string FaturaNo);


        /// <summary>
        /// Takes the whole deduction list in one call and returns an int.
        /// </summary>
        Task<int> InsertInvoiceAdditionalDeductions(List<InvoiceAdditionalDeduction> additionalDeductions);
        Task<int> DeleteVatDetail(int FaturaID);
        /// <summary>
        /// These three paged members share WarehouseEntryExitReportFilter and
        /// WarehouseEntryExitReportResponse and take PageNumber and PageSize.
        /// </summary>
        Task<WarehouseEntryExitReportResponse> WarehouseEntryExitReport(
         WarehouseEntryExitReportFilter request,
         int PageNumber,
         int PageSize
         );
        Task<WarehouseEntryExitReportResponse> InvoiceList(
       WarehouseEntryExitReportFilter request,
       int PageNumber,
       int PageSize
       );

        Task<int> InvoiceMasterDelete(int FaturaID);

        Task<int> DeleteFastSaleCash(int FaturaID);

        Task<WarehouseEntryExitReportResponse> InvoiceListForDeliveryToInvoice(
      WarehouseEntryExitReportFilter request,
      int PageNumber,
      int PageSize
      );

        /// <summary>
        /// Returns a single decimal for one FaturaID, unlike the list-returning lookups around it.
        /// </summary>
        Task<decimal> InvoiceReturnDiscount(int FaturaID);

        Task<List<FaturaTeslimCariDto>> InvoiceReturnInvoiceDeliveryCustomer(int FaturaID);

        Task<List<BulkInvoice>> GetByBulkInvoiceIdAsync(int FaturaID);

    }

}
