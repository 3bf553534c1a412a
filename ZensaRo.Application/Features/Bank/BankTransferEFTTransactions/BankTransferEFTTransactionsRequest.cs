/*
 * Describes one bank transfer or EFT operation sent through MediatR, answered with a Response that
 * wraps BankTransferEFTTransactionsResponse. Operation picks the action from the
 * BankTransactionOperationType values named in its schema text: new save, save, delete or cancel.
 * The other fields describe the movement itself: the bank account it belongs to, its date,
 * document number, transfer type, direction, amount and fee, and a report code. They also carry
 * the counterparty's account ID, number and IBAN, plus a second description. Apart from Operation
 * every property is a nullable type, so an omitted field binds as null.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Enums;

namespace ZensaRo.Application.Features.Bank.BankTransferEFTTransactions;

public class BankTransferEFTTransactionsRequest : IRequest<Response<BankTransferEFTTransactionsResponse>>
{
    [SwaggerSchema("İşlem türü (YeniKaydet, Kaydet, Sil, Vazgeç)", Nullable = false)]
    public BankTransactionOperationType Operation { get; set; }

    [SwaggerSchema("İşlem ID'si. Güncelleme/silme işlemleri için gereklidir.", Nullable = false)]
    public int? Id { get; set; }

    [SwaggerSchema("İlgili banka hesabı ID'si", Nullable = false)]
    public int? AccountId { get; set; }

    [SwaggerSchema("İşlem tarihi", Nullable = false)]
    public DateTime? TransactionDate { get; set; }

    [SwaggerSchema("Belge numarası", Nullable = false)]
    public string? DocumentNumber { get; set; }

    [SwaggerSchema("İşlem tipi (örnek: Havale, EFT, Masraf)", Nullable = false)]
    public string? TransactionType { get; set; }

    /// <summary>
    /// A one-letter direction flag held as a string: G for incoming, C for outgoing.
    /// </summary>
    [SwaggerSchema("İşlem yönü: G (Giriş), C (Çıkış)", Nullable = false)]
    public string? GC { get; set; }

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

    /// <summary>
    /// Supplied in the request body instead of being read from the caller's claims.
    /// </summary>
    [SwaggerSchema("Kaydı yapan kullanıcı", Nullable = false)]
    public string? CreatedBy { get; set; }
    
    [SwaggerSchema("Karşı tarafa ait açıklama" , Nullable = false)]
    public string? SecondDescription { get; set; }
} 
