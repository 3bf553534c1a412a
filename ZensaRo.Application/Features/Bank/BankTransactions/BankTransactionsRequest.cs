/*
 * Describes one bank account movement: the operation to perform plus the fields that the save and
 * delete paths pass to stored procedures. The Swagger attributes document each field, and the JSON
 * converter lets Operation be sent by its enum name.
 */
using System.Text.Json.Serialization;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Enums;
using System.ComponentModel;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Bank.BankTransactions;

public class BankTransactionsRequest : IRequest<Response<BankTransactionsResponse>>
{
    /// <summary>
    /// Operation is read and written as an enum name string; DefaultValue only sets the documented
    /// default.
    /// </summary>
    [SwaggerSchema("İşlem türü (Kaydet,Ekle,Sil,Vazgec,Yenile)", Nullable = false)]
    [DefaultValue(BankTransactionProcess.Kaydet)]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public BankTransactionProcess Operation { get; set; }

    /// <summary>
    /// For a save, a null Id is sent to the procedure as a database NULL; delete uses this value to
    /// find the row.
    /// </summary>
    [SwaggerSchema("İşlem ID'si. Güncelleme/silme işlemleri için gereklidir.", Nullable = false)]
    public int? Id { get; set; }

    /// <summary>
    /// The save path treats both null and -1 as no account chosen.
    /// </summary>
    [SwaggerSchema("İlgili banka hesabı ID'si", Nullable = false)]
    public int? AccountId { get; set; }

    [SwaggerSchema("İşlem tarihi", Nullable = false)]
    public DateTime? TransactionDate { get; set; }

    [SwaggerSchema("Belge numarası", Nullable = false)]
    public string? DocumentNumber { get; set; }

    /// <summary>
    /// The value Kasa makes the save also write a cash movement and requires CashAccountId.
    /// </summary>
    [SwaggerSchema("İşlem tipi (örnek: Havale, EFT, Masraf)", Nullable = false)]
    public string? TransactionType { get; set; }

    /// <summary>
    /// The handler reverses this for the linked cash movement: G becomes C, and any other value
    /// becomes G.
    /// </summary>
    [SwaggerSchema("İşlem yönü: G (Giriş), C (Çıkış)", Nullable = false)]
    public string? GC { get; set; }

    /// <summary>
    /// Save rejects zero or negative values; a null value makes that comparison false and passes
    /// through.
    /// </summary>
    [SwaggerSchema("İşlem tutarı", Nullable = false)]
    public decimal? Amount { get; set; }

    [SwaggerSchema("İşlem masrafı", Nullable = false)]
    public decimal? TransactionFee { get; set; }

    [SwaggerSchema("Rapor kodu 1 ID'si", Nullable = false)]
    public int? ReportCode1Id { get; set; }

    [SwaggerSchema("İşlem açıklaması", Nullable = false)]
    public string? Description { get; set; }

    [SwaggerSchema("Karşı taraf hesap ID'si", Nullable = false)]
    public int? CounterpartyAccountId { get; set; }

    [SwaggerSchema("Karşı taraf hesap numarası", Nullable = false)]
    public string? CounterpartyAccountNumber { get; set; }

    [SwaggerSchema("Karşı taraf IBAN numarası", Nullable = false)]
    public string? CounterpartyIban { get; set; }

    [SwaggerSchema("Kaydı yapan kullanıcı", Nullable = false)]
    public string? CreatedBy { get; set; }

    [SwaggerSchema("Karşı tarafa ait açıklama", Nullable = false)]
    public string? SecondDescription { get; set; }

    /// <summary>
    /// Required only when TransactionType is Kasa.
    /// </summary>
    [SwaggerSchema("Kasa ID'si", Nullable = true)]
    public int? CashAccountId { get; set; }

    [SwaggerSchema("Şube ID'si", Nullable = true)]
    public int? BranchId { get; set; }

    [SwaggerSchema("Dövizli işlem mi?", Nullable = false)]
    public bool? IsForeignCurrency { get; set; }

    /// <summary>
    /// When null, the save path sends 0; CurrencyCode falls back to an empty string and
    /// ExchangeRate to 0.
    /// </summary>
    [SwaggerSchema("Döviz tutarı", Nullable = true)]
    public decimal? CurrencyAmount { get; set; }

    [SwaggerSchema("Döviz kodu", Nullable = true)]
    public string? CurrencyCode { get; set; }

    [SwaggerSchema("Kur bilgisi", Nullable = true)]
    public decimal? ExchangeRate { get; set; }

    /// <summary>
    /// Sent only with the cash movement written for the Kasa type.
    /// </summary>
    [SwaggerSchema("Plasiyer", Nullable = true)]
    public string? Salesperson { get; set; }

    /// <summary>
    /// Delete refuses rows whose value is HEV or F and tells the user to delete them from their own
    /// page.
    /// </summary>
    [SwaggerSchema("İşlem tipi 2 (örneğin HEV, F)", Nullable = true)]
    public string? Type2 { get; set; }

    [SwaggerSchema("Anapara", Nullable = true)]
    public decimal? PrincipalAmount { get; set; }

}
