/*
 * Describes a count-difference booking with a transaction date, a calculation type and an optional
 * description, answered with EnterTheCountDifferenceIntoTheStockTransactionResponse.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.Stock.EnterTheCountDifferenceIntoTheStockTransaction
{
    public class EnterTheCountDifferenceIntoTheStockTransactionRequest : IRequest<Models.Response<EnterTheCountDifferenceIntoTheStockTransactionResponse>>
    {

        [Required]
        [SwaggerSchema("Stok işlemine ait tarih (yyyy-MM-dd formatında)", Nullable = false)]
        public required DateTime Date { get; set; }

        /// <summary>
        /// Any string is accepted here; the Swagger text lists the intended choices, but no rule in
        /// this class restricts the value.
        /// </summary>
        [Required]
        [SwaggerSchema("Hesaplama Tipi ( Ağırlıklı Ortalama-Alış Fiyat 1-Son Alış Fiyatı-İlk Alış Fiyatı )")]
        public required string CalculationType { get; set; }

        [SwaggerSchema("Acıklama")]
        public string Description { get; set; } = "";

    }
}
