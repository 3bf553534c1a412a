/*
 * Defines the MediatR request for a customer aging invoice lock, carrying a customer ID, a date, a
 * maturity date and whether closed items are included. Each property is nullable yet marked
 * Required, so data-annotation validation rejects a null value, and the required keyword makes
 * object initializers set all four. The initializers give -1, the local time at construction, and
 * false.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Invoice.CustomerAgingInvoiceLockTransaction;
public class CustomerAgingInvoiceLockTransactionRequest:IRequest<Response<CustomerAgingInvoiceLockTransactionResponse>>
{
    [Required]
    [SwaggerSchema("CariID", Nullable = false)]
    public required int? CustomerID { get; set; }= -1;

    [Required]
    [SwaggerSchema("Tarih", Nullable = false)]
    public required DateTime? Date { get; set; } = DateTime.Now;

    [Required]
    [SwaggerSchema("VadeTarihi", Nullable = false)]
    public required DateTime? MaturityDate { get; set; } = DateTime.Now;

    [Required]
    [SwaggerSchema("KapaliDahilEt", Nullable = false)]
    public required bool? IncludeClosed { get; set; }=false;
}
