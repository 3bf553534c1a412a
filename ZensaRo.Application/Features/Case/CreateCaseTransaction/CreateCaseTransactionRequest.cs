/*
 * Describes one cash-register movement; CreateCaseTransferRequest embeds it twice, once for the
 * incoming side and once for the outgoing side. Unset values are marked by defaults: -1 for
 * CashTransactionId, BranchId and ReportCode, and "KT" for TypeCode.
 */
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Case.CreateCaseTransaction
{
    public class CreateCaseTransactionRequest : IRequest<Response<CreateCaseTransactionResponse>>
    {
        [SwaggerSchema("Kasa hareketi ID (yeni kayıt için -1 gönderilir)", Nullable = false)]
        public int CashTransactionId { get; set; } = -1;

        /// <summary>
        /// BranchId is nullable but marked Required, so [Required] rejects only an explicit null;
        /// the -1 default passes it.
        /// </summary>
        [SwaggerSchema("Şube ID (zorunlu)", Nullable = false)]
        [Required]
        public int? BranchId { get; set; } = -1;

        /// <summary>
        /// CashRegisterId is a non-nullable int, so [Required] cannot fail on it; an omitted value
        /// arrives as 0.
        /// </summary>
        [SwaggerSchema("İlgili kasa ID (zorunlu)", Nullable = false)]
        [Required]
        public int CashRegisterId { get; set; }

        [SwaggerSchema("İlgili banka ID (zorunlu)", Nullable = true)]
        public int? BankId { get; set; }

        [SwaggerSchema("İşlem tarihi (isteğe bağlı). Boş bırakılırsa bugünün tarihi atanır.", Format = "date-time", Nullable = true)]
        public DateTime? TransactionDate { get; set; }

        [SwaggerSchema("İşlem açıklaması", Nullable = true)]
        public string? Description { get; set; }

        [SwaggerSchema("Belge numarası", Nullable = true)]
        public string? DocumentNo { get; set; }

        [SwaggerSchema("Kaydı yapan kullanıcı (sunucu tarafından atanır)", ReadOnly = true)]
        public string? CreatedBy { get; set; }

        [SwaggerSchema("Rapor kodu Id (isteğe bağlı)", Nullable = true)]
        public int? ReportCode { get; set; } = -1;

        /// <summary>
        /// Amount is a non-nullable decimal, so it passes [Required] even when omitted, arriving as
        /// 0.
        /// </summary>
        [SwaggerSchema("İşlem tutarı", Nullable = false)]
        [Required]
        public decimal Amount { get; set; }

        [SwaggerSchema("İşlem dövizli mi? Varsayılan: false", Nullable = true)]
        public bool IsForeignCurrency { get; set; }

        [SwaggerSchema("Dövizli tutar", Nullable = true)]
        public decimal ForeignAmount { get; set; }

        [SwaggerSchema("Döviz kodu (örnek: USD)", Nullable = true)]
        public string? CurrencyCode { get; set; }

        [SwaggerSchema("Kur bilgisi. Varsayılan: 0", Nullable = true)]
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// TransactionType is a char, a value type, so [Required] cannot fail on it; a missing
        /// value arrives as the null character.
        /// </summary>
        [SwaggerSchema("Hareket tipi: 'G' (Giriş) veya 'C' (Çıkış)", Nullable = false)]
        [Required]
        public char TransactionType { get; set; }

        [SwaggerSchema("Plasiyer adı", Nullable = true)]
        public string? Salesperson { get; set; }

        [SwaggerSchema("İşlem tipi kodu (örnek: 'KT' = Kasa Transferi)", Nullable = false)]
        public string TypeCode { get; set; } = "KT";

        [SwaggerSchema("İşlem tipi açıklaması", Nullable = true)]
        public string? OperationType { get; set; }

        [SwaggerSchema("Üst hareket ID (isteğe bağlı)", Nullable = true)]
        public int? ParentId { get; set; }

        /// <summary>
        /// GuidId is a plain string, not a Guid, so the uuid format is only documentation and
        /// nothing here checks it.
        /// </summary>
        [SwaggerSchema("Benzersiz işlem GUID'i", Format = "uuid", Nullable = false)]
        public string GuidId { get; set; }

        [SwaggerSchema("Referans numarası (isteğe bağlı)", Nullable = true)]
        public string? ReferenceNo { get; set; }

    }
}
