/*
 * Registers a branch under an existing company. It looks up the company by code, then rejects the
 * request if the company is missing or the branch code already exists for it. It then builds a
 * Sube, hands it to the repository and returns the new id. Both checks run before the insert, so a
 * failed check throws before anything is written, and this method does not catch the exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Company.Branch.CreateBranch;

public class CreateBranchRequestHandler(IBranchRepository branchRepository, FlapDbContext dbContext)
    : IRequestHandler<CreateBranchRequest, Response<CreateBranchResponse>>
{
    public async Task<Response<CreateBranchResponse>> Handle(CreateBranchRequest request,
        CancellationToken cancellationToken)
    {
        //Şube kodunu kaydedeceğim şirketi bulamazsam exception fırlat.
        Sirket? company = await dbContext.Sirket.FirstOrDefaultAsync(s => s.SirketKodu == request.CompanyCode,
            cancellationToken);
        // Without a company there is no ID to set as SirketID, so the handler stops here.
        if (company == null) throw new CompanyNotFoundException("Şirket bulunamadı.");
        //Şube kodu request içindeki şirkete daha önce kaydedilmişse exception fırlat
        bool branchCodeExists = await branchRepository.CodeExistsAsync(request.CompanyCode, request.SubeKodu, null,
            cancellationToken);
        if (branchCodeExists)
            throw new BranchAlreadyExistsException("Şube kodu daha önce kaydedilmiş.");
        // Aktif defaults to true when the request leaves it null, and SirketID comes from the
        // looked-up company, not from the request.
        Sube branch = new()
        {
            Aktif = request.Aktif ?? true,
            SirketID = company.ID,
            SubeKodu = request.SubeKodu,
            SubeAdi = request.SubeAdi,
            Yetkilisi = request.Yetkilisi,
            Adres = request.Adres,
            Il = request.Il,
            Ilce = request.Ilce,
            Ulke = request.Ulke,
            Telefon1 = request.Telefon1,
            Telefon2 = request.Telefon2,
            Faks = request.Faks
        };
        int id = await branchRepository.CreateAsync(request.CompanyCode, branch, cancellationToken);
        // SubelerID carries the id returned by CreateAsync.
        return new Response<CreateBranchResponse>(new CreateBranchResponse { SubelerID = id });
    }
}
