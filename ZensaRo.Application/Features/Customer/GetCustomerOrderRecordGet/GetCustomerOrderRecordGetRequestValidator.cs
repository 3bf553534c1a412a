/*
 * Declares a FluentValidation validator over GetCustomerPaymentNotesRequest with no rules, so
 * every such request passes it.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Features.Customer.GetCustomerPaymentNotes;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerOrderRecordGet;

public class GetCustomerOrderRecordGetRequestValidator : AbstractValidator<GetCustomerPaymentNotesRequest>
{
    public GetCustomerOrderRecordGetRequestValidator()
    {
    }
}
