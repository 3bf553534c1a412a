/*
 * Request body for saving a cheque definition. Its property names match the p_BankaCekKaydet
 * parameters they fill.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.CreateBankCheck;
public class CreateBankCheckRequest : IRequest<Response<CreateBankCheckResponse>>
{
    [SwaggerSchema("Çek Tanımı ID'si", Nullable = true)]
    public long? ID { get; set; } = null;
    [SwaggerSchema("Bağlı Hesap ID'si")]
    public int HesapID { get; set; }
    [SwaggerSchema("Kullanım Durumu")]
    public bool Kullan { get; set; }
    [SwaggerSchema("Çek Tanımı (Kod)")]
    public string Kod { get; set; }
    [SwaggerSchema("POS Tanımı")]
    public string PosTanimi { get; set; }
    [SwaggerSchema("Taksit Sayısı")]
    public int TaksitSayisi { get; set; }
    [SwaggerSchema("Kesinti Oranı")]
    public decimal KesintiOrani { get; set; }
    [SwaggerSchema("Satış Vade Oranı")]
    public decimal SatisVadeOrani { get; set; }
    [SwaggerSchema("Kaydı Yapan Kullanıcı")]
    public string KayitYapanKullanici { get; set; }
    [SwaggerSchema("Döviz Tipi")]
    public string DovizTipi { get; set; }
    [SwaggerSchema("Başlangıç")]
    public string Baslangic { get; set; }
    [SwaggerSchema("Bitiş")]
    public string Bitis { get; set; }
    [SwaggerSchema("Ek Numara")]
    public string EkNumara { get; set; }
}
