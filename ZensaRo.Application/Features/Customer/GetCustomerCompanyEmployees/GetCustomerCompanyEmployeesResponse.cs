/*
 * Success payload for company contacts: the list of CustomerCompanyEmployeesDto built from the
 * procedure's rows.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerCompanyEmployees
{
    public class GetCustomerCompanyEmployeesResponse
    {
        public List<CustomerCompanyEmployeesDto> Data { get; set; }
    }
}
