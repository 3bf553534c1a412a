/*
 * MediatR discount-total request: start and end dates only, as strings, with no time fields.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.DiscountTotal;

public class DiscountTotalRequest : IRequest<Response<DiscountTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;

    public string EndDate { get; set; } = string.Empty;
}
