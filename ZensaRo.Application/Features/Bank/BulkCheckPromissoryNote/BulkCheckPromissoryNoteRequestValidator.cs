/*
 * Defines no rules, so any bulk note request passes validation, including one with a null DueDate
 * or Quantity.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Bank.BulkCheckPromissoryNote;

public class BulkCheckPromissoryNoteRequestValidator : AbstractValidator<BulkCheckPromissoryNoteRequest> 
{
    public BulkCheckPromissoryNoteRequestValidator()
    {
    }
}
