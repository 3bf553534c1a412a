/*
 * Carries everything needed to register a company through MediatR, and sending it yields a
 * Response wrapping CreateCompanyResponse. The date, active flag, year and image are nullable so
 * callers can omit them, and the handler fills in defaults for the first three.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
namespace ZensaRo.Application.Features.Company.CreateCompany
{
    /// <summary>
    /// SirketKodu also becomes the name of the company's own database, which is why the validator
    /// restricts its characters.
    /// </summary>
    public record CreateCompanyRequest (
        [property: SwaggerSchema("Şirket kodu = veritabanı adı. Yalnızca harf/rakam/alt çizgi.")]
        string SirketKodu,
        string SirketAdi,
        string VergiDairesi,
        string VergiNumarasi,
        string Il,
        string Ilce,
        string Ulke,
        string Adres,
        string Telefon1,
        string Telefon2,

        string Telefon3,
        string Faks,
        DateTime? KurulusTarihi,
        DateTime? KayitTarihi,
        string BankaHesap1,
        string BankaHesap2,
        string BankaHesap3,
        string BankaHesap4,
        string EMail,
        string WebAdres,
        string YetkiliTelefon1,
        string YetkiliTelefon2,
        string YetkiliTelefon3,
        bool? Aktif,
        int? Yil,
        byte[]? Resim

     ) : IRequest<Models.Response<CreateCompanyResponse>>;

}
