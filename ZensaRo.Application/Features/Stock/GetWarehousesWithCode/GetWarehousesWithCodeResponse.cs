/*
 * Carries the single warehouse DTO that the by-code handler returns.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetWarehousesWithCode;

public class GetWarehousesWithCodeResponse
{
    public WarehousesDto Data { get; set; }
}
