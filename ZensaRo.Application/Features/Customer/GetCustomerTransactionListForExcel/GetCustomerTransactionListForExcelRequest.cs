/*
 * Carries the filter and sort values for the spreadsheet export of a customer transaction list.
 * Unlike the paged request, it has no page number or page size. It offers only three group codes
 * and no currency, balance date or status filters.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionListForExcel
{
    /// <summary>
    /// Sent through MediatR, it is answered by a GetCustomerTransactionListForExcelResponse wrapped
    /// in the shared Response type, as the interface it implements declares.
    /// </summary>
    public class GetCustomerTransactionListForExcelRequest : IRequest<Response<GetCustomerTransactionListForExcelResponse>>
    {
        public string? CustomerName { get; set; } // Müşteri ismi
        public int? CustomerID { get; set; } // Aralık için: müşteri aralık 1.
        public int? CustomerID2 { get; set; } // Aralık için: müşteri aralık 2.
        public int? GroupCode1ID { get; set; } // Grup Kodu 1
        public int? GroupCode2ID { get; set; } // Grup Kodu 2
        public int? GroupCode3ID { get; set; } // Grup Kodu 3
        public string? BalanceType { get; set; } // Bakiye Türü
        public DateTime? StartDate { get; set; } // Başlangıç tarihi
        public DateTime? EndDate { get; set; } // Bitiş tarihi
        public string? SortColumn { get; set; } // Cari listesinde sıralanacak alan.
        public string? isAscDsc { get; set; } // Sıralama yönü.
    }
}
