/*
 * Holds the list rows returned by the list handler, in the procedure's order.
 */
using ZensaRo.Application.Models.Case.Dtos;
namespace ZensaRo.Application.Features.Bank.CheckBillList;

public class CheckBillListResponse
{
    public List<CheckBillListDto> Data { get; set; }
}
