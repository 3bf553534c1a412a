/*
 * Deletes a currency by ID. It checks two permission flags, confirms through p_Dovizler that a row
 * with that ID exists, then runs p_DovizSil as a non-query and reports the outcome. Not-found
 * cases throw CaseNotFoundException, which the catch turns into a failed Response, the same as
 * permission and database exceptions.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Currency.Entity;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;

namespace ZensaRo.Application.Features.Currency.DeleteCurrency;

public class DeleteCurrencyRequestHandler : IRequestHandler<DeleteCurrencyRequest, Response<DeleteCurrencyResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly UserPermissionService _permission;
    public DeleteCurrencyRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;

    }
    public async Task<Response<DeleteCurrencyResponse>> Handle(DeleteCurrencyRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Kasa and KasaTanimlamaSil must both be true, and a missing flag throws before the
            // claims are read or the database is touched.
            if (!_permission.UserPermissions.Kasa)
            { throw new ForbiddenException(); }
            if (!_permission.UserPermissions.KasaTanimlamaSil)
            { throw new ForbiddenException(); }

            string userName = _contextAccessor.HttpContext.User.GetUserName();
            var userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            string fullName = _contextAccessor.HttpContext.User.GetFullName();
            var branchId = _contextAccessor.HttpContext.User.GetBranchId();

            var currArray = await _storedProcedureRepository.ExecuteQueryAsync<DovizKur>("p_Dovizler");
            // An empty currency list and an unknown ID give the same not-found message, so the
            // caller cannot tell the two cases apart.
            if (currArray == null || currArray.Data == null || !currArray.Data.Any())
            {
                throw new CaseNotFoundException("Döviz Kayıt Silme İşlemi Başarısız! Döviz bulunamadı.");
            }

            else
            {
                if (!currArray.Data.Any(x => x.DovizID == request.ID))
                {
                    throw new CaseNotFoundException("Döviz Kayıt Silme İşlemi Başarısız! Döviz bulunamadı.");
                }
            }
            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID },

            };
            // p_DovizSil receives only the ID, and its result is read only for IsSuccess and
            // ErrorMessage.
            StoredProcedureResult<object> saveResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_DovizSil", parameters);
            if (saveResult.IsSuccess)
            {
                // IsSuccess is always true here because this branch runs only after a successful
                // delete.
                DeleteCurrencyResponse response = new DeleteCurrencyResponse();
                response.CurrencyId = request.ID;
                response.IsSuccess = saveResult.IsSuccess;
                response.Message = "Kayıt Başarı İle Silindi";
                return Response<DeleteCurrencyResponse>.SuccessResult(response);
            }
            else
                return Response<DeleteCurrencyResponse>.Fail(saveResult.ErrorMessage);
        }
        catch (Exception ex)
        {
            // Only exceptions get this prefix; a procedure-reported failure above returns its
            // ErrorMessage unchanged.
            return Response<DeleteCurrencyResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
