/*
 * Result of a save: the new ID, the procedure's success flag and a message.
 */
namespace ZensaRo.Application.Features.Salesman.CreateSalesman;

public class CreateSalesmanResponse
{
    public long? SalesmanId { get; set; }
    public bool? IsSuccess { get; set; }
    public string Message { get; set; }
}
