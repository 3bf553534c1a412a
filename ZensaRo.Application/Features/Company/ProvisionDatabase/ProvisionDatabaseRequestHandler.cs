/*
 * Re-runs database provisioning for a company already in the Sirket table: a missing company
 * throws CompanyNotFoundException, and errors of ICompanyDatabaseProvisioner propagate. The
 * provisioner skips what already exists, so repeated calls are safe.
 */
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.Company.ProvisionDatabase;

/// <summary>
/// CompanyCode is copied from the stored row, not the request, and DatabaseProvisioned is set only
/// after ProvisionAsync returns.
/// </summary>
public class ProvisionDatabaseResponse
{
    public string CompanyCode { get; set; } = string.Empty;
    public bool DatabaseProvisioned { get; set; }
}

public class ProvisionDatabaseRequestHandler(FlapDbContext dbContext, ICompanyDatabaseProvisioner provisioner)
    : IRequestHandler<ProvisionDatabaseRequest, Response<ProvisionDatabaseResponse>>
{
    public async Task<Response<ProvisionDatabaseResponse>> Handle(ProvisionDatabaseRequest request, CancellationToken cancellationToken)
    {
        // There is no Aktif filter, so a company soft-deleted by DeleteCompanyRequest is still
        // found and provisioned. The equality runs in the database, whose collation decides case
        // sensitivity.
        var company = await dbContext.Sirket.FirstOrDefaultAsync(s => s.SirketKodu == request.CompanyCode, cancellationToken);
        if (company == null)
            throw new CompanyNotFoundException("Şirket bulunamadı.");

        // SirketKodu matched the request's code, which the validator requires to be non-empty, so
        // it is not null here.
        await provisioner.ProvisionAsync(company.SirketKodu!, cancellationToken);
        return new Response<ProvisionDatabaseResponse>(new ProvisionDatabaseResponse
        {
            CompanyCode = company.SirketKodu!,
            DatabaseProvisioned = true
        });
    }
}

public class ProvisionDatabaseRequestValidator : AbstractValidator<ProvisionDatabaseRequest>
{
    public ProvisionDatabaseRequestValidator()
    {
        // NotEmpty rejects null, empty and whitespace-only codes.
        RuleFor(r => r.CompanyCode).NotEmpty().WithMessage("Şirket kodu zorunludur.");
    }
}
