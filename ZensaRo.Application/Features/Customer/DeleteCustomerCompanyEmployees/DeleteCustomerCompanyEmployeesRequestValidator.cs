/*
 * FluentValidation validator for DeleteCustomerCompanyEmployeesRequest; the constructor adds no
 * rules, so every request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerCompanyEmployees;

public class DeleteCustomerCompanyEmployeesRequestValidator : AbstractValidator<DeleteCustomerCompanyEmployeesRequest>
{
    public DeleteCustomerCompanyEmployeesRequestValidator()
    {

    
        }
    }
