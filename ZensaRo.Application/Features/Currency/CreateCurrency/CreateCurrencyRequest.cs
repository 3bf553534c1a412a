/*
 * Carries the fields for saving a currency, each sent as one p_DovizKaydet parameter.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Currency.CreateCurrency;

public class CreateCurrencyRequest : IRequest<Response<CreateCurrencyResponse>>
{
    [Required]
    [SwaggerSchema("Varsayilan (zorunlu)", Nullable = false)]
    public required bool IsDefault { get; set; }

    /// <summary>
    /// The handler treats -1 as a new currency and any other value as an existing one to update.
    /// </summary>
    [Required]
    [SwaggerSchema("Döviz Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; } = -1;

    [Required]
    [SwaggerSchema("Döviz Kodu (zorunlu)", Nullable = false)]
    public required string CurrencyCode { get; set; } = "";

    [Required]
    [SwaggerSchema("Doviz Adı (zorunlu)", Nullable = false)]
    public required string CurrencyName { get; set; } = "";

    /// <summary>
    /// Sent to p_DovizKaydet as Sira.
    /// </summary>
    [Required]
    [SwaggerSchema("Sira (zorunlu)", Nullable = false)]
    public required int Order { get; set; } = 1;
}
