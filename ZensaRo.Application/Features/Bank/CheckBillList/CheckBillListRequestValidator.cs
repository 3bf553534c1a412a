/*
 * Defines no rules, so every list request passes validation as sent.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Bank.CheckBillList;

public class CheckBillListRequestValidator : AbstractValidator<CheckBillListRequest> 
{
    public CheckBillListRequestValidator()
    {
    }
}
