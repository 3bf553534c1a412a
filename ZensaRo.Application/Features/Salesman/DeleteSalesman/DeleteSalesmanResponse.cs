/*
 * Result of a delete: the requested ID, the repository's success flag and a message.
 */
namespace ZensaRo.Application.Features.Salesman.DeleteSalesman;

public class DeleteSalesmanResponse
{
    public int SalesmanId { get; set; }
    public bool? IsSuccess { get; set; }
    public string Message { get; set; }
}
