/*
 * Describes a MediatR request to record a transfer between two cases, answered with a Response
 * wrapping CreateCaseTransferMovementsResponse. It carries the source and target case IDs, the
 * date, the amount, optional currency details, the movement type and bookkeeping fields. The
 * Swagger descriptions are in Turkish.
 */
using System;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Test.CreateCaseTransferMovements;

public class CreateCaseTransferMovementsRequest : IRequest<Models.Response<CreateCaseTransferMovementsResponse>>
{
    [SwaggerSchema("Kasa Hareketleri ID", Nullable = false)]
    public long CaseTransactionID { get; set; }

    /// <summary>
    /// An int can never be null, so [Required] does not reject 0. An omitted ID binds as 0 and
    /// passes, and the same holds for ToCaseID.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Required]
    [SwaggerSchema("Kasa ID (zorunlu)")]
    public int FromCaseID { get; set; }

    [System.ComponentModel.DataAnnotations.Required]
    [SwaggerSchema("Kasa ID (zorunlu)")]
    public int ToCaseID { get; set; }

    [System.ComponentModel.DataAnnotations.Required]
    [SwaggerSchema("İşlem tarihi (zorunlu)")]
    public DateTime TransactionDate { get; set; }

    [SwaggerSchema("Açıklama")]
    public string? Description { get; set; }

    [SwaggerSchema("Belge numarası")]
    public string? DocumentNo { get; set; }

    /// <summary>
    /// Initialised with null! only to satisfy nullable analysis. Nothing here enforces a value, so
    /// an omitted name stays null.
    /// </summary>
    [SwaggerSchema("Kaydı yapan kullanıcı adı (zorunlu)")]
    public string CreatedBy { get; set; } = null!;

    [SwaggerSchema("Rapor kodu")]
    public int? ReportCode { get; set; }

    [System.ComponentModel.DataAnnotations.Required]
    [SwaggerSchema("Tutar (zorunlu)")]
    public decimal Amount { get; set; }

    /// <summary>
    /// IsForeignCurrency, ForeignAmount and ExchangeRate are independent. Each foreign amount and
    /// rate defaults to 0 whatever the flag says.
    /// </summary>
    [SwaggerSchema("Dövizli işlem bilgisi (true/false)")]
    public bool IsForeignCurrency { get; set; }

    [SwaggerSchema("Döviz tutarı")]
    public decimal ForeignAmount { get; set; }

    [SwaggerSchema("Döviz kodu")]
    public string? CurrencyCode { get; set; }

    [SwaggerSchema("Kur bilgisi")]
    public decimal ExchangeRate { get; set; }

    /// <summary>
    /// The description names 'G' or 'C', but nothing here or in the validator limits it to those
    /// values. An omitted char binds as '\0'.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Required]
    [SwaggerSchema("Hareket tipi: 'G' veya 'C'")]
    public char MovementType { get; set; }

    [SwaggerSchema("Plasiyer adı")]
    public string? Salesman { get; set; }

    /// <summary>
    /// Defaults to -1 when omitted, but being nullable it can be overridden with an explicit null.
    /// </summary>
    [SwaggerSchema("Şube ID (zorunlu)")]
    public int? BranchID { get; set; } = -1;

    [SwaggerSchema("İşlem tipi örn: Kasa Transferi")]
    public string? TransactionType { get; set; }

    [SwaggerSchema("Üst işlem ID'si")]
    public long? ParentID { get; set; }

    [System.ComponentModel.DataAnnotations.Required]
    [SwaggerSchema("Benzersiz GUID ID (zorunlu)")]
    public Guid GuidID { get; set; }

    [SwaggerSchema("Tip alanı, örn: KT")]
    public string? Type { get; set; }

    [SwaggerSchema("Referans numarası")]
    public string? RefNo { get; set; }
}
