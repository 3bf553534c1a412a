using System;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Company.UpdateCompany;

/// <summary>
/// Şirket güncelleme isteği.
/// Id alanı mutlaka göndermelidir.
/// Aktif, Yil ve Resim alanlarından yalnızca null olmayanlar güncellenir.
/// </summary>
public record UpdateCompanyRequest(
    int Id,
    string? SirketKodu,
    string? SirketAdi,
    string? VergiDairesi,
    string? VergiNumarasi,
    string? Il,
    string? Ilce,
    string? Ulke,
    string? Adres,
    string? Telefon1,
    string? Telefon2,
    string? Telefon3,
    string? Faks,
    DateTime? KurulusTarihi,
    DateTime? KayitTarihi,
    string? BankaHesap1,
    string? BankaHesap2,
    string? BankaHesap3,
    string? BankaHesap4,
    string? EMail,
    string? WebAdres,
    string? YetkiliTelefon1,
    string? YetkiliTelefon2,
    string? YetkiliTelefon3,
    bool? Aktif,
    int? Yil,
    byte[]? Resim
) : IRequest<Response<UpdateCompanyResponse>>;
