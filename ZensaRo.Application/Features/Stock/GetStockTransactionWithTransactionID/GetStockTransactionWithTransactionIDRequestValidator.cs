/*
 * Validator with no rules: its constructor adds nothing, so every transaction request passes
 * validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockTransactionWithTransactionID;

public class GetStockTransactionWithTransactionIDRequestValidator : AbstractValidator<GetStockTransactionWithTransactionIDRequest>
{
    public GetStockTransactionWithTransactionIDRequestValidator()
    {
    }
}
