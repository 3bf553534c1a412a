/*
 * Holds the warehouse list built by the warehouse handler, one WarehousesDto per returned row.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Stock.GetRepository
{
    public class GetWarehousesResponse
    {
        public List<WarehousesDto> Data { get; set; }
    }
}
