/*
 * Request body for saving a bank POS definition. The handler maps each property to a
 * p_BankaPosKaydet parameter.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.CreateBankPOS;
public class CreateBankPOSRequest : IRequest<Response<CreateBankPOSResponse>>
{
    [SwaggerSchema("Banka POS Kaydı ID'si", Nullable = true)]
    public long? Id { get; set; } = null;

    [SwaggerSchema("Bağlı Hesap ID'si")]
    public int AccountId { get; set; }

    [SwaggerSchema("Kullanım Durumu")]
    public bool IsActive { get; set; }

    [SwaggerSchema("POS Kodu")]
    public string Code { get; set; }

    [SwaggerSchema("POS Tanımı")]
    public string Description { get; set; }

    [SwaggerSchema("Taksit Sayısı")]
    public int InstallmentCount { get; set; }

    [SwaggerSchema("Kesinti Oranı")]
    public decimal CommissionRate { get; set; }

    [SwaggerSchema("Kaydı Yapan Kullanıcı")]
    public string CreatedBy { get; set; }

    [SwaggerSchema("Döviz Tipi")]
    public string CurrencyType { get; set; }

    [SwaggerSchema("Başlangıç")]
    public string Start { get; set; }

    [SwaggerSchema("Bitiş")]
    public string End { get; set; }

    [SwaggerSchema("Ek Numara (Vade Günü)")]
    public string AdditionalNumber { get; set; }
}
