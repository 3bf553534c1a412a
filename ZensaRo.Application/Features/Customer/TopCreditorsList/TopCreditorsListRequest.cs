/*
 * MediatR request carrying a page number, a page size and optional search text for the top
 * creditors list.
 */
using ZensaRo.Application.Models;
using MediatR;
namespace ZensaRo.Application.Features.Customer.TopCreditorsList
{
    public class TopCreditorsListRequest : IRequest<Response<TopCreditorsListResponse>>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string? Search { get; set; }
    }
}
