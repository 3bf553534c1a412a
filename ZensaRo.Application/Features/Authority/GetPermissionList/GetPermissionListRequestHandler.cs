/*
 * Lists the signed-in user's permission rows by reading user name and company code from the
 * current HTTP user's claims, running the p_YetkiGetir stored procedure with them and mapping each
 * Yetkilendirme row to an AuthorizationDto. Nothing comes from the request, so the result depends
 * only on who is signed in. A null wrapper, null data or zero rows all raise
 * AuthorizationDoesNotExistsException; otherwise the mapped list goes back in a success Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;

using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Authority.GetPermissionList;

public class GetPermissionListRequestHandler : IRequestHandler<GetPermissionListRequest, Response<GetPermissionListResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;

    public GetPermissionListRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
    }

    public async Task<Response<GetPermissionListResponse>> Handle(GetPermissionListRequest request, CancellationToken cancellationToken)
    {
        var userName = _contextAccessor.HttpContext.User.GetUserName();
        var branchValue = _contextAccessor.HttpContext.User.GetUserIdValue();
        var fullName = _contextAccessor.HttpContext.User.GetFullName();
        var cabinetValue = _contextAccessor.HttpContext.User.GetBranchId();
        var companyName = _contextAccessor.HttpContext.User.GetCompanyCode();


        // Only user name and company go into the filter; here Sirket comes from GetCompanyCode,
        // whereas the licence handler uses GetCompanyName.
        var filter = new Dictionary<string, object>{{ "Kullanici", userName }, { "Sirket" ,companyName} };
        var getYetkilendirme = await _storedProcedureRepository.ExecuteQueryAsync<Yetkilendirme>("p_YetkiGetir", filter);

        // Each check guards a different empty case, and all three end in the same exception rather
        // than an empty list.
        if(getYetkilendirme == null || getYetkilendirme.Data == null || !getYetkilendirme.Data.Any())
        {
            throw new AuthorizationDoesNotExistsException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
        }
        
        // Rows map field by field, so the list keeps the procedure's row order and count,
        // duplicates included.
        List<AuthorizationDto> liste = getYetkilendirme.Data.Select(x => new AuthorizationDto
        {
            ID = x.ID,
            Username = x.Kullanici,
            Company = x.Sirket,
            BranchCode = x.SubeKodu,
            Module = x.Modul,
            HasAuthorization = x.Yetki,
            Description = x.Aciklama
        }).ToList();

        return Response<GetPermissionListResponse>.SuccessResult(new GetPermissionListResponse() {  Data = liste});
    }
}
