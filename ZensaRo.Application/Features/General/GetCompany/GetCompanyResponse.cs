/*
 * Wraps the company DTOs that the handler returns under Data.
 */
using ZensaRo.Application.Models.General.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.General.GetCompany;

public class GetCompanyResponse
{
    public List<Vw_CompanyDto> Data { get; set; }
}
