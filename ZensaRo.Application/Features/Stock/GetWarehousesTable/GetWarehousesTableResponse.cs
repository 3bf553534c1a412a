/*
 * Wraps the single warehouse DTO returned for a table request.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetWarehousesTable;

public class GetWarehousesTableResponse
{
    public WarehousesDto Data { get; set; }
}
