/*
 * Holds the report rows, one StockTransferReportDto per stored-procedure row, in the order they
 * were returned.
 */
using System.Collections.Generic;
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferReport;

public class WarehouseTransferReportResponse 
{
    public  List<StockTransferReportDto> Data { get; set; } 
}
