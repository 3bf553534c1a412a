/*
 * Wraps the district rows that the handler returns under Data.
 */
using ZensaRo.Application.Models.General.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.General.County;

public class GetByCountyResponse
{
    public List<vw_county> Data { get; set; }
}
