/*
 * Defines the MediatR request for the document-number counter update: DocumentNumber and Type are
 * handed unchanged to the invoice repository, Type names a counter such as those listed in its
 * schema text, and defaults to FATURANO_SF.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.General.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Invoice.DocumentNoCounterUpdate;
public class DocumentNoCounterUpdateRequest: IRequest<Response<DocumentNoCounterUpdateResponse>>
{
    [Required]
    [SwaggerSchema("BelgeNo ", Nullable = false)]
    public required string DocumentNumber { get; set; }

    [Required]
    [SwaggerSchema("TIP ( FATURANO_SF - FATURANO_AF - FATURANO_SI - FATURANO_AI - FATURANO_MO - FATURANO_SO - FATURANO_TL - FATURANO_TK - FATURANO_AG - FATURANO_AC ) ", Nullable = false)]
    public required string Type { get; set; } = "FATURANO_SF";
}
