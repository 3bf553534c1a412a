/*
 * Carries the options for turning many delivery notes into invoices in one MediatR request, with
 * the rows in invoiceAGDtos and boolean switches for grouping, stock accumulation, customer and
 * stock posting, and warehouse use.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using MediatR;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess
{
    public class BulkDeliveryInvoicingProcessRequest : IRequest<Response<BulkDeliveryInvoicingProcessResponse>>
    {
        public List<InvoiceAGDto> invoiceAGDtos { get; set; }
        public bool GroupBasedOnInvoicedCustomer { get; set; }
        public bool AccumulateStocks { get; set; }
        public bool ProcessTheCustomerTransactionInTheInvoice { get; set; }
        public bool ProcessTheStockTransactionInTheInvoice { get; set; }
        public bool UseWarehouse { get; set; }
        /// <summary>
        /// Defaults to InvoiceOperation.SatisIrsaliyesi when the caller does not set fatTru.
        /// </summary>
        public InvoiceOperation fatTru { get; set; } = InvoiceOperation.SatisIrsaliyesi;
    }
}
