/*
 * Defines the request model for saving one stock movement line. It carries the record's ids, the
 * document, warehouse and salesman references, and quantities in both the transaction unit and the
 * basic unit. It also carries prices and amounts in local and foreign currency with their rate, a
 * description, the registering user, a group code and an optional series list. Each property
 * carries a SwaggerSchema label naming the field it stands for in the API documentation. The
 * model's only rules are the required and nullability markers on its properties.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Stock.StockTransactionSave;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace ZensaRo.Application.Features.Stock.StockTransactionSave
{
    /// <summary>
    /// As a MediatR request, sending it through the mediator yields a Response wrapping
    /// StockTransactionSaveResponse.
    /// </summary>
    public class StockTransactionSaveRequest : IRequest<Response<StockTransactionSaveResponse>>
    {
        /// <summary>
        /// Must always be present, both through the required modifier and the Required attribute;
        /// no value range is enforced here.
        /// </summary>
        [SwaggerSchema("StokHareketleriID (zorunlu)", Nullable = false)]
        [Required]
        public required int StockTransactionID { get; set; }

        [SwaggerSchema("SubeID", Nullable = true)]
        public int? BranchID { get; set; }

        /// <summary>
        /// The required modifier means the property must be set, but its type is nullable, so an
        /// explicit null is accepted. The schema still documents it as non-nullable.
        /// </summary>
        [SwaggerSchema("StokID", Nullable = false)]
        public required int? StockID { get; set; }

        [SwaggerSchema("IslemTarihi", Nullable = true)]
        public DateTime? TransactionDate { get; set; }

        [SwaggerSchema("BelgeNo", Nullable = true)]
        public string? DocumentNo { get; set; }

        [SwaggerSchema("BelgeTipi", Nullable = true)]
        public string? DocumentType { get; set; }

        [SwaggerSchema("DepoID", Nullable = true)]
        public int? WarehouseId { get; set; }

        [SwaggerSchema("Plasiyer", Nullable = true)]
        public int? Salesman { get; set; }

        [SwaggerSchema("GC", Nullable = true)]
        public string? GC { get; set; }

        /// <summary>
        /// Quantity and Unit describe the movement in the unit it was entered in. Nothing here ties
        /// them to BasicQuantity and BasicUnit or checks that the two agree.
        /// </summary>
        [SwaggerSchema("Miktar", Nullable = true)]
        public decimal? Quantity { get; set; }

        [SwaggerSchema("Birim", Nullable = true)]
        public string? Unit { get; set; }

        [SwaggerSchema("TemelMiktar", Nullable = true)]
        public decimal? BasicQuantity { get; set; }

        [SwaggerSchema("TemelBirim", Nullable = true)]
        public string? BasicUnit { get; set; }

        [SwaggerSchema("Fiyat", Nullable = true)]
        public decimal? Price { get; set; }

        /// <summary>
        /// Amount is a separate field and is not calculated from Price and Quantity in this model.
        /// </summary>
        [SwaggerSchema("Tutar", Nullable = true)]
        public decimal? Amount { get; set; }

        /// <summary>
        /// The foreign-currency fields and Rate are all optional and independent of one another. No
        /// rule here requires them to be set together.
        /// </summary>
        [SwaggerSchema("DovizID", Nullable = true)]
        public int? CurrencyID { get; set; }

        [SwaggerSchema("DovizFiyat", Nullable = true)]
        public decimal? CurrencyPrice { get; set; }

        [SwaggerSchema("DovizTutar", Nullable = true)]
        public decimal? CurrencyAmount { get; set; }

        [SwaggerSchema("Kur", Nullable = true)]
        public decimal? Rate { get; set; }

        [SwaggerSchema("Aciklama", Nullable = true)]
        public string? Description { get; set; }

        /// <summary>
        /// The registering user comes in as a plain optional string in the request body.
        /// </summary>
        [SwaggerSchema("KayitYapanKullanici", Nullable = true)]
        public string? RegisteredUser { get; set; }

        [SwaggerSchema("GrupKodu1ID", Nullable = true)]
        public int? GroupCode1ID { get; set; }

        /// <summary>
        /// Optional, so a request may leave out the series list entirely or send an empty list.
        /// </summary>
        [SwaggerSchema("StokSeriListesi", Nullable = true)]
        public List<StockSeriesList>? StockSeriesList { get; set; }
    }
}
