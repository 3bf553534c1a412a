/*
 * Input for recording a transfer between two cash registers as a pair of movements. The handler
 * reads the register IDs, date, texts, amounts, currency fields, Salesman, CaseTransactionID and
 * GuidID. It takes branch and user from the caller's claims and fixes the direction, rate, type,
 * parent and reference number itself.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Case.CreateCaseTransferMovements
{
    public class CreateCaseTransferMovementsRequest : IRequest<Response<CreateCaseTransferMovementsResponse>>
    {
        [SwaggerSchema("Kasa Hareketleri ID", Nullable = false)]
        public long CaseTransactionID { get; set; }

        [Required]
        [SwaggerSchema("Kasa ID (zorunlu)")]
        public int FromCaseID { get; set; }

        /// <summary>
        /// Must differ from FromCaseID; the handler throws when the two are equal.
        /// </summary>
        [Required]
        [SwaggerSchema("Kasa ID (zorunlu)")]
        public int ToCaseID { get; set; }
        [SwaggerSchema("Şube ID ")]
        public int? BranchID { get; set; } = -1;

        [Required]
        [SwaggerSchema("İşlem tarihi (zorunlu)")]
        public DateTime TransactionDate { get; set; }

        [SwaggerSchema("Açıklama")]
        public string Description { get; set; }

        [SwaggerSchema("Belge numarası")]
        public string DocumentNo { get; set; }

        [SwaggerSchema("Kaydı yapan kullanıcı adı (zorunlu)")]
        public string CreatedBy { get; set; }

        [SwaggerSchema("Rapor kodu")]
        public int? ReportCode { get; set; }

        [Required]
        [SwaggerSchema("Tutar (zorunlu)")]
        public decimal Amount { get; set; }

        [SwaggerSchema("Dövizli işlem bilgisi (true/false)")]
        public bool IsForeignCurrency { get; set; }

        [SwaggerSchema("Döviz tutarı")]
        public decimal ForeignAmount { get; set; }

        [SwaggerSchema("Döviz kodu")]
        public string CurrencyCode { get; set; }

        [SwaggerSchema("Kur bilgisi")]
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// MovementType is not read; the handler writes 'C' for the source register and 'G' for the
        /// target.
        /// </summary>
        [Required]
        [SwaggerSchema("Hareket tipi: 'G' veya 'C'")]
        public char MovementType { get; set; }

        [SwaggerSchema("Plasiyer adı")]
        public string Salesman { get; set; }

        [SwaggerSchema("Üst işlem ID'si")]
        public long? ParentID { get; set; }

        /// <summary>
        /// Guid.Empty, which is also the value when the field is omitted, makes the handler
        /// generate a fresh GUID. Any other value first triggers deletion of KT movements saved
        /// under that GUID and is then reused for the new movements.
        /// </summary>
        [Required]
        [SwaggerSchema("Benzersiz GUID ID (zorunlu)")]
        public Guid GuidID { get; set; }

        [SwaggerSchema("İşlem tipi örn: Kasa Transferi")]
        public string TransactionType { get; set; } = "Kasa Transferi";

        [SwaggerSchema("Tip alanı, örn: KT")]
        public string Type { get; set; }

        [SwaggerSchema("Referans numarası")]
        public string? RefNo { get; set; }
    }
}
