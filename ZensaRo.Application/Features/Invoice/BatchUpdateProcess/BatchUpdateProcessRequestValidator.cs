using FluentValidation;
using MediatR;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateProcess;

/// <summary>
/// BatchUpdateProcessRequest için doğrulama kuralları
/// </summary>
public class BatchUpdateProcessRequestValidator : AbstractValidator<BatchUpdateProcessRequest>
{
    // Doğrulama kontrolü gerekmemektedir
    public BatchUpdateProcessRequestValidator()
    {
    }
}
