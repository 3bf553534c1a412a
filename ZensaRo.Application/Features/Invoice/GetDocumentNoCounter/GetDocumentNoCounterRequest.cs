/*
 * Request for the current document number of one document type. Type names a counter key, normally
 * one of the FATURANO_ keys in its schema. Nothing here rejects other values; the handler gives
 * them an unknown-type title.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Invoice.GetDocumentNoCounter;

public class GetDocumentNoCounterRequest : IRequest<Response<GetDocumentNoCounterResponse>>
{
    [Required]
    [SwaggerSchema("TIP ( FATURANO_SF - FATURANO_AF - FATURANO_SI - FATURANO_AI - FATURANO_MO - FATURANO_SO - FATURANO_TL - FATURANO_TK - FATURANO_AG - FATURANO_AC ) ", Nullable = false)]
    public required string Type { get; set; } = "FATURANO_SF";
}
