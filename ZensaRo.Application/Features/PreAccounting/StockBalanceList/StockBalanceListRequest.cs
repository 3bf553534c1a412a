/*
 * Asks for one page of the stock balance list; the handler corrects out-of-range Page and PageSize
 * values.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.StockBalanceList
{
    public class StockBalanceListRequest : IRequest<Response<StockBalanceListResponse>>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string? Search { get; set; }
    }
}
