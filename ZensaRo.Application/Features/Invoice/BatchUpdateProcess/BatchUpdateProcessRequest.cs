/*
 * Defines a MediatR request that a handler answers with a Response wrapping
 * BatchUpdateProcessResponse, so callers send it through the mediator rather than calling a
 * service directly. Only the invoice identifier must be present: the required keyword forces it at
 * construction, and the Required attribute makes model validation reject a null or empty string.
 * Every discount rate, discount amount, price, VAT, warehouse and general-discount field is
 * nullable, so null marks a value the caller did not send, distinct from an explicit zero. The
 * SwaggerSchema attributes only shape the generated API documentation, giving each property its
 * description and nullability there.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;


namespace ZensaRo.Application.Features.Invoice.BatchUpdateProcess
{
    /// <summary>
    /// The two withholding properties are plain ints, unlike the rest, so a body that leaves them
    /// out binds both to 0, which cannot be told apart from an explicit 0; nothing in this class
    /// relates the two values or limits their range. VatIncluded is a string rather than a flag,
    /// and neither it, ExemptionCode nor WarehouseSelection carries a format or range attribute, so
    /// any value passes model validation as sent. The trailing = null initializers equal the
    /// default for nullable types and change no behaviour.
    /// </summary>
    public class BatchUpdateProcessRequest : IRequest<Response<BatchUpdateProcessResponse>>
    {
        /// <summary>
        /// Fatura iç no
        /// </summary>
        [Required]
        [SwaggerSchema("FaturaID", Nullable = false)]
        public required string InvoiceID { get; set; }

        /// <summary>
        /// İskonto1
        /// </summary>
        [SwaggerSchema("IskontoOrani1", Nullable = false)]
        public decimal? IskRate1 { get; set; }

        /// <summary>
        /// İskonto2
        /// </summary>
        [SwaggerSchema("IskontoOrani2", Nullable = false)]
        public decimal? IskRate2 { get; set; }

        /// <summary>
        /// İskonto3
        /// </summary>
        [SwaggerSchema("IskontoOrani3", Nullable = false)]
        public decimal? IskRate3 { get; set; }

        /// <summary>
        /// İskonto4
        /// </summary>
        [SwaggerSchema("IskontoOrani4", Nullable = false)]
        public decimal? IskRate4 { get; set; }

        /// <summary>
        /// İskonto5
        /// </summary>
        [SwaggerSchema("IskontoOrani5", Nullable = false)]
        public decimal? IskRate5 { get; set; }

        /// <summary>
        /// İskonto6
        /// </summary>
        [SwaggerSchema("IskontoOrani6", Nullable = false)]
        public decimal? IskRate6 { get; set; }

        /// <summary>
        /// İskonto Tutar1
        /// </summary>
        [SwaggerSchema("IskontoTutar1", Nullable = false)]
        public decimal? IskAmount1 { get; set; }

        /// <summary>
        /// İskonto Tutar2
        /// </summary>
        [SwaggerSchema("IskontoTutar2", Nullable = false)]
        public decimal? IskAmount2 { get; set; }

        /// <summary>
        /// İskonto Tutar3
        /// </summary>
        [SwaggerSchema("IskontoTutar3", Nullable = false)]
        public decimal? IskAmount3 { get; set; }

        /// <summary>
        /// İskonto Tutar4
        /// </summary>
        [SwaggerSchema("IskontoTutar4", Nullable = false)]
        public decimal? IskAmount4 { get; set; }

        /// <summary>
        /// İskonto Tutar5
        /// </summary>
        [SwaggerSchema("IskontoTutar5", Nullable = false)]
        public decimal? IskAmount5 { get; set; }

        /// <summary>
        /// İskonto Tutar6
        /// </summary>
        [SwaggerSchema("IskontoTutar6", Nullable = false)]
        public decimal? IskAmount6 { get; set; }

        /// <summary>
        /// istisna kodu
        /// </summary>
        [SwaggerSchema("IstisnaKodu", Nullable = false)]
        public string? ExemptionCode { get; set; }

        /// <summary>
        /// Tevkifat pay
        /// </summary>
        [SwaggerSchema("TevkifatPay", Nullable = false)]
        public int WithholdingShare { get; set; }

        /// <summary>
        /// Tevkifat payda
        /// </summary>
        [SwaggerSchema("TevkifatPayda", Nullable = false)]
        public int WithholdingDenominator { get; set; }

        /// <summary>
        /// Birim fiyat
        /// </summary>
        [SwaggerSchema("BirimFiyat", Nullable = false)]
        public decimal? UnitPrice { get; set; } = null;

        /// <summary>
        /// Fiyat Oranı
        /// </summary>
        [SwaggerSchema("FiyatOran", Nullable = false)]
        public decimal? PriceRate { get; set; } = null;

        /// <summary>
        /// KDV Dahil
        /// </summary>
        [SwaggerSchema("KDVDahil", Nullable = false)]
        public string? VatIncluded { get; set; } = null;

        /// <summary>
        /// Fiyat Aktar
        /// </summary>
        [SwaggerSchema("FiyatAktar", Nullable = false)]
        public decimal? TransferPrice { get; set; } = null;

        /// <summary>
        /// Depo Seçimi
        /// </summary>
        [SwaggerSchema("DepoSecimi", Nullable = false)]
        public int? WarehouseSelection { get; set; } = null;

        /// <summary>
        /// Genel İskonto Güncelle
        /// </summary>
        [SwaggerSchema("GenelIskontoGuncelle", Nullable = false)]
        public decimal? UpdateGeneralDiscount { get; set; } = null;
    }
}
