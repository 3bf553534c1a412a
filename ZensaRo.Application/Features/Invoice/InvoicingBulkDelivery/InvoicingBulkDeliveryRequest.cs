/*
 * MediatR request carrying the IDs of invoices for bulk delivery invoicing, answered with an
 * InvoicingBulkDeliveryResponse wrapped in Response.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Invoice.InvoicingBulkDelivery
{
    public class InvoicingBulkDeliveryRequest : IRequest<Response<InvoicingBulkDeliveryResponse>>
    {
        /// <summary>
        /// Starts empty, and Swagger marks it as non-nullable.
        /// </summary>
        [SwaggerSchema("Fatura ID Listesi", Nullable = false)]
        public List<int> InvoiceIdList { get; set; } = new List<int>();

    }
}
