/*
 * Response holding the mapped balance lines returned by the p_CariBakiyeGetir query, in procedure
 * order.
 */
using ZensaRo.Application.Models.Customer.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalanceProcedure;

public class GetCustomerBalanceProcedureResponse
{
    public List<CustomerBalanceProcedureDto> Data
    {
        get;
        set;
    }
}
