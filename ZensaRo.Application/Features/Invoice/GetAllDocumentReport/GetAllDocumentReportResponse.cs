/*
 * Holds the document report rows built by the handler, as a list of StockTransferReportDto kept in
 * the stored procedure's row order.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Invoice.GetAllDocumentReport;
public class GetAllDocumentReportResponse
{
    public List<StockTransferReportDto> Data { get; set; } = default!;

}
