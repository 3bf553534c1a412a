/*
 * Carries the currency ID, checked against DovizID before it is sent as the ID parameter of
 * p_DovizSil.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Currency.DeleteCurrency;

public class DeleteCurrencyRequest : IRequest<Response<DeleteCurrencyResponse>>
{
    [Required]
    [SwaggerSchema("Doviz Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
