/*
 * Holds the list of exemption code DTOs returned to the caller.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetExemptionCode
{
    public class GetExemptionCodeResponse
    {
        public List<ExemptionCodeDto> Data { get; set; }
    }
}
