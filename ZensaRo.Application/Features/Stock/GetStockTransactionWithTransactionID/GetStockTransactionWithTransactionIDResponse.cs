/*
 * Payload wrapping the movement DTOs, each carrying the serial rows from the handler.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockTransactionWithTransactionID;

public class GetStockTransactionWithTransactionIDResponse
{
    public List<GetStockTransactionDto> Data { get; set; }
}
