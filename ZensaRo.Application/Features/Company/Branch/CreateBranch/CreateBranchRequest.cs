/*
 * Carries the fields for a new branch of the company named by CompanyCode; a null Aktif is later
 * stored as active.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Company.Branch.CreateBranch;

public record CreateBranchRequest(string CompanyCode, int SubeKodu, string SubeAdi, string Yetkilisi, string Adres,
        string Il, string Ilce, string Ulke, string Telefon1, string Telefon2, string Faks, bool? Aktif)
    : IRequest<Response<CreateBranchResponse>>;
