/*
 * MediatR request carrying a page number, a page size and optional search text for the top debtors
 * list.
 */
using ZensaRo.Application.Models;
using MediatR;
namespace ZensaRo.Application.Features.Customer.TopDebtorsList
{
    public class TopDebtorsListRequest : IRequest<Response<TopDebtorsListResponse>>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string? Search { get; set; }
    }
}
