/*
 * Result of a daily rate query: the stored rows mapped to DailyRateDto.
 */
using ZensaRo.Application.Models.Currency.DailyRate;

namespace ZensaRo.Application.Features.Currency.GetDailyRate
{
    public class GetDailyRateResponse
    {
        public List<DailyRateDto> Data { get; set; }
    }
}
