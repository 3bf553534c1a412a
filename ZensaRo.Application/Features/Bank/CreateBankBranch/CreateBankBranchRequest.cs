/*
 * Request body describing a bank branch: its bank, code, address and contact details, and the
 * recording user, with a Swagger description for each field.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.CreateBankBranch;
public class CreateBankBranchRequest : IRequest<Response<CreateBankBranchResponse>>
{
    [SwaggerSchema("Banka Şube Kaydı ID'si", Nullable = true)]
    public long? ID { get; set; } = null;

    [Required]
    [SwaggerSchema("Banka ID'si (zorunlu)")]
    public long BankaID { get; set; }

    [Required]
    [SwaggerSchema("Şube Kodu (zorunlu)")]
    public string SubeKodu { get; set; }

    [SwaggerSchema("Şube Adı")]
    public string SubeAdi { get; set; }

    [SwaggerSchema("Adres")]
    public string Adres { get; set; }

    [SwaggerSchema("İl")]
    public string Il { get; set; }

    [SwaggerSchema("İlçe")]
    public string Ilce { get; set; }

    [SwaggerSchema("Telefon 1")]
    public string Telefon1 { get; set; }

    [SwaggerSchema("Telefon 2")]
    public string Telefon2 { get; set; }

    [SwaggerSchema("Faks")]
    public string Faks { get; set; }

    [SwaggerSchema("Yetkili 1")]
    public string Yetkili1 { get; set; }

    [SwaggerSchema("Yetkili 2")]
    public string Yetkili2 { get; set; }

    [SwaggerSchema("E-mail")]
    public string EMail { get; set; }

    [SwaggerSchema("Açıklama")]
    public string Aciklama { get; set; }

    [SwaggerSchema("Kaydı yapan kullanıcı")]
    public string KayitYapanKullanici { get; set; }
}
