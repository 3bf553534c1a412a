/*
 * FluentValidation validator for GetCustomerCompanyEmployeesRequest; the constructor is empty, so
 * it contributes no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerCompanyEmployees;

public class GetCustomerCompanyEmployeesRequestValidator : AbstractValidator<GetCustomerCompanyEmployeesRequest>
{
    public GetCustomerCompanyEmployeesRequestValidator()
    {
    }
}
