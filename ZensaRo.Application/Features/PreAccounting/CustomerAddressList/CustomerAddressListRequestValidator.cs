/*
 * Rejects address-list requests with a negative page or a page size outside 1 to 1000; the handler
 * reads page 0 as page 1.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.CustomerAddressList;

public class CustomerAddressListRequestValidator : AbstractValidator<CustomerAddressListRequest>
{
    public CustomerAddressListRequestValidator()
    {
        RuleFor(x => x.Page).GreaterThanOrEqualTo(0);
        RuleFor(x => x.PageSize).GreaterThan(0).LessThanOrEqualTo(1000);
    }
}
