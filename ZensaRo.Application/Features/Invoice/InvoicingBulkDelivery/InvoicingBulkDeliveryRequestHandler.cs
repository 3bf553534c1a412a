/*
 * Declares an empty internal class that implements no request handler interface.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json;

namespace ZensaRo.Application.Features.Invoice.InvoicingBulkDelivery
{
    internal class InvoicingBulkDeliveryRequestHandler 
    {
       
    }
}
