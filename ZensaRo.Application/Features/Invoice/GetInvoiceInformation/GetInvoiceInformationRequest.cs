/*
 * Carries the invoice id for the header-and-lines query; the handler sends it as text to one
 * procedure and converts it to int for the other.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceInformation;

public class GetInvoiceInformationRequest: IRequest<Response<GetInvoiceInformationResponse>>
{
    [Required]
    [SwaggerSchema("FaturaID", Nullable = false)]
    public required string InvoiceID { get; set; }

}
