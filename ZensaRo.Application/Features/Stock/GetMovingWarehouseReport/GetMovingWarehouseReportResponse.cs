/*
 * Wraps the report payload, and data starts as an empty MovingWarehouseResponse.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetMovingWarehouseReport;

public class GetMovingWarehouseReportResponse
{
    public MovingWarehouseResponse data { get; set; } = new();
}
