/*
 * Describes a request to price invoice lines, made up of the lines, a daily exchange rate and a
 * target currency unit.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using ZensaRo.Application.Models.Invoice.Entity;

namespace ZensaRo.Application.Features.Invoice.ItemPriceCalculation {
  public class ItemPriceCalculationRequest : IRequest<Response<ItemPriceCalculationResponse>> {
    /// <summary>
    /// Items has the Required attribute but lacks the required modifier, so an initializer may
    /// leave it null.
    /// </summary>
    [Required]
    [SwaggerSchema(
        Description = "Hesaplanacak kalemler listesi. JSON formatı: { \"items\": [ {...}, {...} ] }",
        Nullable = false)]
    public List<ItemPriceCalculations> Items { get; set; }

    /// <summary>
    /// As a non-nullable decimal, this rate binds as 0 when the client leaves it out.
    /// </summary>
    [SwaggerSchema("Günlük Döviz Kuru", Nullable = false)]
    public decimal DailyExchangeRate { get; set; }

    /// <summary>
    /// When the client does not send a unit, it defaults to "TL".
    /// </summary>
    [SwaggerSchema("Hedef Doviz Birimi", Nullable = false)]
    public string TargetCurrencyUnit { get; set; } = "TL";
  }
}
