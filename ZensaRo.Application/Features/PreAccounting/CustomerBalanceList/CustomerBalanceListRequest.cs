/*
 * MediatR request for a paged, searchable customer balance list. Page and PageSize default to 0
 * and have no limits set here.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PreAccounting.CustomerBalanceList
{
    public class CustomerBalanceListRequest : IRequest<Response<CustomerBalanceListResponse>>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// Arama metni
        /// </summary>
        public string? Search { get; set; }
    }
}
