/*
 * MediatR request that carries one invoice id as a string; its handler passes that string
 * unchanged as @FaturaID to the invoice-lines stored procedure and answers with a Response.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceLineWithInvoiceID;

public class GetInvoiceLineWithInvoiceIDRequest: IRequest<Response<GetInvoiceLineWithInvoiceIDResponse>>
{
[Required]
[SwaggerSchema("FaturaID", Nullable = false)]
public required string InvoiceID { get; set; }

}
