/*
 * Carries one page of mapped customers along with the totals and next/previous flags that the list
 * handler derives from its clamped page number and size.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.PreAccounting.CustomerListForReport
{
    public class CustomerListForReportResponse
    {
        public List<CustomerDto> Cariler { get; set; } = new();
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public bool HasNextPage { get; set; }
        public bool HasPreviousPage { get; set; }
    }
}
