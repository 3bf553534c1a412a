using FluentValidation;
using MediatR;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateItemPriceCalculation;

/// <summary>
/// BatchUpdateItemPriceCalculationRequest için doğrulama kuralları
/// </summary>
public class BatchUpdateItemPriceCalculationRequestValidator : AbstractValidator<BatchUpdateItemPriceCalculationRequest>
{
}
