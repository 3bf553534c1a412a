/*
 * Registers a company: it rejects a code already in the Sirket table, saves a new Sirket row with
 * defaults for missing values, then asks ICompanyDatabaseProvisioner to create that company's
 * database. The row is saved before provisioning, so the generated ID is available for the
 * returned response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Company.CreateCompany;

public class CreateCompanyRequestHandler : IRequestHandler<CreateCompanyRequest, Models.Response<CreateCompanyResponse>>
{
    private readonly FlapDbContext _dbContext;
    private readonly ICompanyDatabaseProvisioner _provisioner;

    public CreateCompanyRequestHandler(FlapDbContext dbContext, ICompanyDatabaseProvisioner provisioner)
    {
        _dbContext = dbContext;
        _provisioner = provisioner;
    }

    public async Task<Models.Response<CreateCompanyResponse>> Handle(CreateCompanyRequest request, CancellationToken cancellationToken)
    {
        // The duplicate check is a separate query before the insert. A duplicate code ends the
        // request with CompanyAlreadyExistsException, and nothing is saved or provisioned.
        var exists = await _dbContext.Sirket.AnyAsync(s => s.SirketKodu == request.SirketKodu, cancellationToken);
        if (exists)
        {
            throw new CompanyAlreadyExistsException("Şirket kodu daha önce kaydedilmiş.");
        }

        // A missing KayitTarihi becomes the current local time, a missing Aktif becomes true, and
        // a null Yil becomes DateTime.Now.Year; all other fields are copied as given.
        var company = new Domain.Entities.Flap.Sirket
        {
            SirketKodu = request.SirketKodu,
            SirketAdi = request.SirketAdi,
            VergiDairesi = request.VergiDairesi,
            VergiNumarasi = request.VergiNumarasi,
            Il = request.Il,
            Ilce = request.Ilce,
            Ulke = request.Ulke,
            Adres = request.Adres,
            Telefon1 = request.Telefon1,
            Telefon2 = request.Telefon2,
            Telefon3 = request.Telefon3,
            Faks = request.Faks,
            KurulusTarihi = request.KurulusTarihi,
            KayitTarihi = request.KayitTarihi ?? DateTime.Now,
            BankaHesap1 = request.BankaHesap1,
            BankaHesap2 = request.BankaHesap2,
            BankaHesap3 = request.BankaHesap3,
            BankaHesap4 = request.BankaHesap4,
            EMail = request.EMail,
            WebAdres = request.WebAdres,
            YetkiliTelefon1 = request.YetkiliTelefon1,
            YetkiliTelefon2 = request.YetkiliTelefon2,
            YetkiliTelefon3 = request.YetkiliTelefon3,
            Aktif = request.Aktif ?? true,
            Yil = request.Yil ?? DateTime.Now.Year,
            Resim = request.Resim
        };

        _dbContext.Sirket.Add(company);
        // The response reads company.ID only after this save, which commits the row before any
        // database is provisioned.
        await _dbContext.SaveChangesAsync(cancellationToken);

        // The request code, already checked by the validator's pattern, is passed directly as the
        // database name. Any exception thrown here propagates out of Handle.
        await _provisioner.ProvisionAsync(request.SirketKodu, cancellationToken);

        // DatabaseProvisioned is always true here, because reaching this line means ProvisionAsync
        // returned without throwing.
        var response = new CreateCompanyResponse
        {
            Id = company.ID,
            CompanyCode = company.SirketKodu,
            DatabaseProvisioned = true
        };

        return new Models.Response<CreateCompanyResponse>(response);
    }
}
