/*
 * Answers the licence request by awaiting IAuthService for the current license permissions and
 * wrapping the result in a GetModuleLicenceResponse. The request carries no data, so what comes
 * back is decided by the auth service alone. A null result ends in
 * AuthorizationDoesNotExistsException, so callers get either a filled Data property or an
 * exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;

using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Authority.GetModuleLicence;

public class GetModuleLicenceRequestHandler : IRequestHandler<GetModuleLicenceRequest, Response<GetModuleLicenceResponse>>
{
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly IAuthService _authService;

    public GetModuleLicenceRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, IAuthService authService)
    {
        _contextAccessor = contextAccessor;
        _authService = authService;
    }

    public async Task<Response<GetModuleLicenceResponse>> Handle(GetModuleLicenceRequest request, CancellationToken cancellationToken)
    {
        var userName = _contextAccessor.HttpContext.User.GetUserName();
        var branchValue = _contextAccessor.HttpContext.User.GetUserIdValue();
        var fullName = _contextAccessor.HttpContext.User.GetFullName();
        var cabinetValue = _contextAccessor.HttpContext.User.GetBranchId();
        var companyName = _contextAccessor.HttpContext.User.GetCompanyName();

        Dictionary<string, object> filter = new Dictionary<string, object>();
        filter.Add("Kullanici", userName);
        filter.Add("Sirket", companyName);

        // Called with no arguments, so nothing from this request or its filter shapes the result.
        var getLicensePermissions = await _authService.GetLicensePermissions();

        // Only null counts as missing; any non-null object, whatever it holds, goes out as
        // success.
        if(getLicensePermissions == null)
        {
            throw new AuthorizationDoesNotExistsException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
        }
        
        // The handler itself never builds a failed Response; failure only surfaces as the
        // exception above.
        return Response<GetModuleLicenceResponse>.SuccessResult(new GetModuleLicenceResponse() {  Data = getLicensePermissions});
    }
}
