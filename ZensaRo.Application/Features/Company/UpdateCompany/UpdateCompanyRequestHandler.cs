/*
 * Handles a company update. It loads the company by Id, rejects the update if another company
 * already uses the requested code, copies the request's fields onto the loaded entity and saves.
 * Text and date fields are overwritten even when the request sends null, while Aktif, Yil and
 * Resim keep their stored values when left null. Both checks throw exceptions rather than
 * returning a failed response.
 */
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Company.UpdateCompany;

public class UpdateCompanyRequestHandler : IRequestHandler<UpdateCompanyRequest, Response<UpdateCompanyResponse>>
{
    private readonly FlapDbContext _dbContext;

    public UpdateCompanyRequestHandler(FlapDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<Response<UpdateCompanyResponse>> Handle(UpdateCompanyRequest request, CancellationToken cancellationToken)
    {
        // İlgili şirketi bul
        var sirket = await _dbContext.Sirket.FirstOrDefaultAsync(x => x.ID == request.Id, cancellationToken);
        // The entity loaded here is edited in place and saved through the same context below.
        if (sirket == null)
            throw new CompanyNotFoundException("Şirket bulunamadı.");

        // Aynı koda sahip başka şirket olmamalı
        var duplicate = await _dbContext.Sirket
            .AnyAsync(x => x.SirketKodu == request.SirketKodu && x.ID != request.Id, cancellationToken);
        // The query excludes the company's own ID, so resending its current code is not a
        // duplicate. For example, company 5 sending its own code "A" passes, while company 6
        // sending "A" throws.
        if (duplicate)
            throw new CompanyAlreadyExistsException("Şirket kodu daha önce kaydedilmiş.");

        // Alanları güncelle
        sirket.SirketKodu = request.SirketKodu;
        // These fields are copied unconditionally, so a null in the request clears the stored
        // value.
        sirket.SirketAdi = request.SirketAdi;
        sirket.VergiDairesi = request.VergiDairesi;
        sirket.VergiNumarasi = request.VergiNumarasi;
        sirket.Il = request.Il;
        sirket.Ilce = request.Ilce;
        sirket.Ulke = request.Ulke;
        sirket.Adres = request.Adres;
        sirket.Telefon1 = request.Telefon1;
        sirket.Telefon2 = request.Telefon2;
        sirket.Telefon3 = request.Telefon3;
        sirket.Faks = request.Faks;
        sirket.KurulusTarihi = request.KurulusTarihi;
        sirket.KayitTarihi = request.KayitTarihi;
        sirket.BankaHesap1 = request.BankaHesap1;
        sirket.BankaHesap2 = request.BankaHesap2;
        sirket.BankaHesap3 = request.BankaHesap3;
        sirket.BankaHesap4 = request.BankaHesap4;
        sirket.EMail = request.EMail;
        sirket.WebAdres = request.WebAdres;
        sirket.YetkiliTelefon1 = request.YetkiliTelefon1;
        sirket.YetkiliTelefon2 = request.YetkiliTelefon2;
        sirket.YetkiliTelefon3 = request.YetkiliTelefon3;
        // A null Aktif or Yil keeps the current value, while a sent false or number replaces it.
        sirket.Aktif = request.Aktif ?? sirket.Aktif;
        sirket.Yil = request.Yil ?? sirket.Yil;
        
        // Only a null Resim keeps the existing logo; an empty array is not null and replaces it.
        if (request.Resim != null)
        {
            sirket.Resim = request.Resim;
        }

        // Nothing is written before this point, so if either check throws, the stored company
        // stays unchanged.
        await _dbContext.SaveChangesAsync(cancellationToken);

        // Updated is always true here, because every failure path throws before this line.
        return new Response<UpdateCompanyResponse>(new UpdateCompanyResponse { Updated = true });
    }
}
