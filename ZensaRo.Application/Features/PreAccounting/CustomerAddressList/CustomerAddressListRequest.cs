/*
 * Carries paging and an optional search text for the active-customer address list, sent through
 * MediatR to its handler.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.CustomerAddressList;

public class CustomerAddressListRequest : IRequest<Response<CustomerAddressListResponse>>
{
    public int Page { get; set; }
    public int PageSize { get; set; }
    public string? Search { get; set; }
}
