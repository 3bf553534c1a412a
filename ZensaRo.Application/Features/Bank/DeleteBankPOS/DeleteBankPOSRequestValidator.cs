/*
 * Holds no rules, so FluentValidation accepts every DeleteBankPOSRequest whatever its ID.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.DeleteBankPOS
{
    public class DeleteBankPOSRequestValidator : AbstractValidator<DeleteBankPOSRequest>
    {
        public DeleteBankPOSRequestValidator()
        {
        }
    }
}
