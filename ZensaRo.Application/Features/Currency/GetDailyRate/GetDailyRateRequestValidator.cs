/*
 * Plain internal class with an empty constructor, no validator base and no rules.
 */
using ZensaRo.Domain.Interfaces;
using FluentValidation;

namespace ZensaRo.Application.Features.Currency.GetDailyRate
{
    internal class GetDailyRateRequestValidator
    {
        public GetDailyRateRequestValidator()
        {
        }
    }
}
